/*
 * Turns one game setting on or off by sending SetGameSetting through VerbRunner, and reports the
 * outcome with a game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public static class SetGameSettingAction
{
    /// <summary>
    /// Any GameSettingsState event counts as success, and the result does not record which setting
    /// or value the server reports back. A rejection yields Success false.
    /// </summary>
    public static Task<SetGameSettingActionResult> RunAsync(
        Session session, GameSetting setting, bool enabled, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session, new ClientMessage { SetGameSetting = new SetGameSetting { Setting = setting, Enabled = enabled } },
            "set-game-setting",
            (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.GameSettingsState ? null :
                new SetGameSettingActionResult { Success = true, GameState = s.Snapshot() },
            (s, cr) => new SetGameSettingActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct);
}

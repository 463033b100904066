/*
 * Sends SetLevelSync with the requested flag through VerbRunner and wraps the server's reply with
 * a game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public static class SetLevelSyncAction
{
    /// <summary>
    /// Synced comes from the SetLevelSyncResult event, not from the argument, so it shows the
    /// server's value. On rejection Synced stays false whatever was requested.
    /// </summary>
    public static Task<SetLevelSyncActionResult> RunAsync(
        Session session, bool synced, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session, new ClientMessage { SetLevelSync = new SetLevelSync { Synced = synced } },
            "set-level-sync",
            (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.SetLevelSyncResult ? null :
                new SetLevelSyncActionResult
                {
                    Success = true,
                    Synced = evt.SetLevelSyncResult.Synced,
                    GameState = s.Snapshot(),
                },
            (s, cr) => new SetLevelSyncActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct);
}

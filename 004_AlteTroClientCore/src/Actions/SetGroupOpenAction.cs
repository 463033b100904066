/*
 * Sends SetGroupOpen with the requested flag through VerbRunner and wraps the server's reply with
 * a game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public static class SetGroupOpenAction
{
    /// <summary>
    /// Open is taken from the server's SetGroupOpenResult rather than from the requested value, so
    /// it shows what the server reported. Any other event makes the matcher return null.
    /// </summary>
    public static Task<SetGroupOpenActionResult> RunAsync(
        Session session, bool open, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session, new ClientMessage { SetGroupOpen = new SetGroupOpen { Open = open } },
            "set-group-open",
            (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.SetGroupOpenResult ? null :
                new SetGroupOpenActionResult
                {
                    Success = true,
                    Open = evt.SetGroupOpenResult.Open,
                    GameState = s.Snapshot(),
                },
            (s, cr) => new SetGroupOpenActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct);
}

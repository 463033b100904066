/*
 * Sets the profile message by sending SetProfileMessage through VerbRunner, and returns the
 * server's ProfileResponse with a game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public static class SetProfileMessageAction
{
    /// <summary>
    /// A null message is sent as an empty string, since protobuf string fields reject null. Only a
    /// ProfileResponse event produces a success, and rejections leave Profile null.
    /// </summary>
    public static Task<SetProfileMessageActionResult> RunAsync(
        Session session, string message, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { SetProfileMessage = new SetProfileMessage { Message = message ?? string.Empty } },
            verb: "set_profile_message",
            (evt, s) => evt.PayloadCase == ServerEvent.PayloadOneofCase.ProfileResponse
                ? new SetProfileMessageActionResult
                {
                    Success = true,
                    Profile = evt.ProfileResponse,
                    GameState = s.Snapshot(),
                }
                : null,
            (s, cr) => new SetProfileMessageActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct);
}

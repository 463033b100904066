using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class DeleteMailAction
{
    /// <summary>
    /// VerbRunner sends the message and turns DeleteMailResult into success; any other event returns
    /// null so the wait goes on, and a rejection, possibly absent, becomes a failure.
    /// </summary>
    public static Task<DeleteMailActionResult> RunAsync(Session session, ulong postId, CancellationToken ct)
        => VerbRunner.RunAsync(
 session,
 new ClientMessage { DeleteMail = new DeleteMail { PostId = postId } },
 "delete_mail",
 (evt, s) =>
 {
     if (evt.PayloadCase != ServerEvent.PayloadOneofCase.DeleteMailResult)
         return null;
     return new DeleteMailActionResult { Success = true, GameState = s.Snapshot() };
 },
 (s, cr) => new DeleteMailActionResult
 {
     Success = false,
     RejectReason = cr?.Reason,
     RejectDetail = VerbRunner.RejectDetail(cr),
     GameState = s.Snapshot()
 },
 ct);
}

public sealed class DeleteMailActionResult
{
    public required bool Success { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

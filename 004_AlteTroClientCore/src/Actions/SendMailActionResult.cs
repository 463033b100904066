/*
 * Outcome of a mail send: Success plus either a server failure reason or rejection details,
 * alongside the game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public sealed class SendMailActionResult
{
    public required bool Success { get; init; }
    public SendMailResult.Types.FailureReason? FailureReason { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public uint RetryAfterMs { get; init; }
    public required GameState GameState { get; init; }
}

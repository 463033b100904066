/*
 * Drops count items from an inventory slot onto a map position by sending DropItem through
 * VerbRunner. A DropItemResult yields Dropped true; a rejection, or a missing one, yields Dropped
 * false with any reason and detail.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class DropItemAction
{
    /// <summary>
    /// No argument is checked here, so a zero count goes to the server as sent, and only the reply
    /// decides the outcome.
    /// </summary>
    public static Task<DropItemActionResult> RunAsync(
 Session session, uint slot, int destinationX, int destinationY, uint count, CancellationToken ct)
        => VerbRunner.RunAsync(
 session,
 new ClientMessage
 {
     DropItem = new DropItem
     {
         Slot = slot,
         Destination = new Position { X = destinationX, Y = destinationY },
         Count = count
     }
 },
 "drop",
 (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.DropItemResult
     ? null
     : new DropItemActionResult { Dropped = true, GameState = s.Snapshot() },
 (s, cr) => new DropItemActionResult
 {
     Dropped = false,
     RejectReason = cr?.Reason,
     RejectDetail = VerbRunner.RejectDetail(cr),
     GameState = s.Snapshot()
 },
 ct);
}

public sealed class DropItemActionResult
{
    public required bool Dropped { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

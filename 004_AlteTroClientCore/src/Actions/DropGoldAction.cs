/*
 * Asks the server to drop an amount of gold at a map position through VerbRunner. A DropGoldResult
 * yields Dropped with a snapshot; a rejection yields a failure with its reason and detail.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class DropGoldAction
{
    /// <summary>
    /// The matcher returns null for other events so the wait continues. The rejection callback
    /// accepts a null CommandRejected, which leaves reason and detail null.
    /// </summary>
    public static Task<DropGoldActionResult> RunAsync(
 Session session, uint amount, int destinationX, int destinationY, CancellationToken ct)
        => VerbRunner.RunAsync(
 session,
 new ClientMessage
 {
     DropGold = new DropGold
     {
         Amount = amount,
         Destination = new Position { X = destinationX, Y = destinationY }
     }
 },
 "dropGold",
 (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.DropGoldResult
     ? null
     : new DropGoldActionResult { Dropped = true, GameState = s.Snapshot() },
 (s, cr) => new DropGoldActionResult
 {
     Dropped = false,
     RejectReason = cr?.Reason,
     RejectDetail = VerbRunner.RejectDetail(cr),
     GameState = s.Snapshot()
 },
 ct);
}

public sealed class DropGoldActionResult
{
    public required bool Dropped { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

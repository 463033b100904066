/*
 * Outcome of a group open change: Success, the server-reported Open flag, rejection details and
 * the game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public sealed class SetGroupOpenActionResult
{
    public required bool Success { get; init; }
    public bool Open { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

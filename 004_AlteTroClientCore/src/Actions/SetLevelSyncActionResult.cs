/*
 * Outcome of a level sync change: Success, the server-reported Synced flag, rejection details and
 * the game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public sealed class SetLevelSyncActionResult
{
    public required bool Success { get; init; }
    public bool Synced { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

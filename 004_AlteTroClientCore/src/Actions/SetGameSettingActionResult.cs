/*
 * Outcome of a game setting change: Success, an optional rejection reason and detail, and the game
 * state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public sealed class SetGameSettingActionResult
{
    public required bool Success { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

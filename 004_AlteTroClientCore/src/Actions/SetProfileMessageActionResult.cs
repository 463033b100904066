/*
 * Outcome of a profile message change: Success, the returned profile when the change succeeded,
 * rejection details and the game state snapshot.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public sealed class SetProfileMessageActionResult
{
    public required bool Success { get; init; }
    public ProfileResponse? Profile { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Result of removing another member from the current group.
/// </summary>
public sealed class RemoveFromGroupActionResult
{
    /// <summary>
    /// False when the server rejected the removal; RejectReason and RejectDetail then carry why.
    /// </summary>
    public required bool Removed { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

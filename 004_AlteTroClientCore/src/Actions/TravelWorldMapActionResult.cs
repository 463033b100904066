namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Outcome of <see cref="TravelWorldMapAction.RunAsync"/>: whether the
/// terminal <c>WorldMapTravelResult</c> reported success, or the travel was
/// refused with a <c>CommandRejected</c>. <see cref="GameState"/> is the
/// snapshot the action settled on.
/// </summary>
public sealed class TravelWorldMapActionResult
{
    /// <summary>True when the terminal reply was <c>WorldMapTravelResult(success)</c>.</summary>
    public required bool Traveled { get; init; }

    /// <summary>
    /// The server's <c>CommandRejected</c> reason, when the travel was refused.
    /// </summary>
    public AlteTro.Networking.Protocol.CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>A human-readable <c>CommandRejected</c> detail, when the travel was refused.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The client's snapshot after the action.</summary>
    public required GameState GameState { get; init; }
}

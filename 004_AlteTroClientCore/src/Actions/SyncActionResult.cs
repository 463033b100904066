namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Terminal disposition of a <c>Sync</c> terminal wait.
/// </summary>
public enum SyncOutcome
{
    /// <summary>The server reported the drain as complete.</summary>
    Drained,

    /// <summary>The server reported a timeout, or no reply arrived within the action's wall bound.</summary>
    Timeout,

    /// <summary>The terminal reply was a <c>CommandRejected</c> or an unexpected payload.</summary>
    Rejected,
}

/// <summary>
/// Outcome of <see cref="SyncAction.RunAsync"/>.
/// </summary>
public sealed class SyncActionResult
{
    /// <summary>Terminal disposition.</summary>
    public required SyncOutcome Outcome { get; init; }

    /// <summary>Clients drained, as reported by the server.</summary>
    public int ClientsDrained { get; init; }

    /// <summary>Milliseconds the server spent waiting.</summary>
    public int DrainMs { get; init; }

    /// <summary>Pending dispatches at the terminal sample.</summary>
    public int PendingDispatches { get; init; }

    /// <summary>Refusal detail (server refusal / unexpected-reply diagnosis), for the CLI rendering.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The client's snapshot after the terminal wait.</summary>
    public required GameState GameState { get; init; }
}

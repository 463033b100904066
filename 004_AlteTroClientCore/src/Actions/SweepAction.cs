using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// `/sweep`: ask the server to run one sweep round, return the round's
/// coverage evidence, and refresh the local snapshot.
/// </summary>
public static class SweepAction
{
    /// <summary>
    /// This is the action's own wall-clock limit on the reply wait, separate from the caller's
    /// token.
    /// </summary>
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(35);

    /// <summary>
    /// Send <c>Sweep</c> and wait out its terminal reply (<c>SweepAck</c>
    /// or <c>CommandRejected</c>). Like <see cref="SyncAction"/> it
    /// supplies its own 35 s wall bound.
    /// </summary>
    public static async Task<SweepActionResult> RunAsync(Session session, CancellationToken ct = default)
    {
        // The reply is matched to this request by its request id, so the id has to be taken before
        // anything is sent.
        uint rid = session.NextRequestId();
        // The linked source ends the reply wait on either the caller's cancellation or the 35 s
        // limit, and it is disposed when the method returns.
        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeoutCts.CancelAfter(TerminalTimeout);
        // The wait is registered before sending, so a quick reply cannot arrive with no waiter to
        // receive it.
        Task<ServerEvent> replyTask = session.AwaitReplyAsync(rid, timeoutCts.Token);
        // The send uses only the caller's token; the 35 s limit covers just the reply wait.
        await session.SendAsync(new ClientMessage { RequestId = rid, Sweep = new AlteTro.Networking.Protocol.Sweep() }, ct).ConfigureAwait(false);
        ServerEvent reply;
        try
        {
            reply = await replyTask.ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            return new SweepActionResult { Outcome = SweepOutcome.Timeout, GameState = session.Snapshot() };
        }
        if (reply.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected)
        {
            return new SweepActionResult { Outcome = SweepOutcome.Rejected, RejectDetail = reply.CommandRejected.Detail, GameState = session.Snapshot() };
        }
        // Any payload other than SweepAck or CommandRejected is reported as Rejected, with the
        // payload case named in the detail.
        if (reply.PayloadCase != ServerEvent.PayloadOneofCase.SweepAck)
        {
            return new SweepActionResult { Outcome = SweepOutcome.Rejected, RejectDetail = $"unexpected reply payload {reply.PayloadCase}", GameState = session.Snapshot() };
        }
        SweepAck ack = reply.SweepAck;
        // When the server reports the sweep as unavailable, the coverage fields are left at zero.
        if (!ack.Available)
        {
            return new SweepActionResult { Outcome = SweepOutcome.Unavailable, GameState = session.Snapshot() };
        }
        // Each counter is cast from the protobuf field type. Inspected is derived from these: for
        // example, 10 rounds minus 2 starved, 1 declined and 0 build failures gives 7.
        return new SweepActionResult
        {
            Outcome = SweepOutcome.Swept,
            ClientsSwept = (int)ack.ClientsSwept,
            Rounds = (long)ack.Rounds,
            SilentDriftFindings = (long)ack.SilentDriftFindings,
            PendingFlushFindings = (long)ack.PendingFlushFindings,
            PushesOnChange = (long)ack.PushesOnChange,
            PushesByFloor = (long)ack.PushesByFloor,
            Starved = (long)ack.Starved,
            Declined = (long)ack.Declined,
            BuildFailures = (long)ack.BuildFailures,
            GameState = session.Snapshot(),
        };
    }
}

/// <summary>Terminal disposition of a <c>Sweep</c> round.</summary>
public enum SweepOutcome
{
    /// <summary>The round ran; the coverage fields are valid.</summary>
    Swept,

    /// <summary>The server reported the sweep as unavailable; nothing ran.</summary>
    Unavailable,

    /// <summary>The terminal reply was a <c>CommandRejected</c> or an unexpected payload.</summary>
    Rejected,

    /// <summary>No terminal reply arrived within the action's own wall bound.</summary>
    Timeout,
}

/// <summary>
/// Outcome of <see cref="SweepAction.RunAsync"/>: the terminal coverage
/// evidence plus the locally refreshed snapshot. <c>Inspected</c> is
/// rounds minus the starved, declined and build-failure counts.
/// </summary>
public sealed class SweepActionResult
{
    /// <summary>Terminal disposition.</summary>
    public required SweepOutcome Outcome { get; init; }

    /// <summary>Clients swept, as reported by the server.</summary>
    public int ClientsSwept { get; init; }

    /// <summary>Round count reported by the server.</summary>
    public long Rounds { get; init; }

    /// <summary>Silent-drift findings.</summary>
    public long SilentDriftFindings { get; init; }

    /// <summary>Pending-flush findings.</summary>
    public long PendingFlushFindings { get; init; }

    /// <summary>Pushes sent on change.</summary>
    public long PushesOnChange { get; init; }

    /// <summary>Pushes sent by floor.</summary>
    public long PushesByFloor { get; init; }

    /// <summary>Starved rounds.</summary>
    public long Starved { get; init; }

    /// <summary>Declined rounds.</summary>
    public long Declined { get; init; }

    /// <summary>Rounds that failed to build.</summary>
    public long BuildFailures { get; init; }

    /// <summary>Rounds minus the skip outcomes (never below zero).</summary>
    public long Inspected => Math.Max(0, Rounds - Starved - Declined - BuildFailures);

    /// <summary>Refusal detail (unexpected-reply diagnosis), for the CLI rendering.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The client's snapshot after the round.</summary>
    public required GameState GameState { get; init; }
}

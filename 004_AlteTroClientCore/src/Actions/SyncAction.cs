using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <see cref="RunAsync"/> sends <c>Sync { timeout_ms }</c> and waits for the
/// server's terminal <c>SyncAck</c>. Unlike the other verbs this does NOT
/// ride <see cref="VerbRunner"/> — the action supplies its own 35 s deadline.
/// </summary>
public static class SyncAction
{
    /// <summary>
    /// Wall-clock wait for the terminal <c>SyncAck</c>.
    /// </summary>
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(35);

    /// <summary>
    /// Send <c>/sync</c>, wait out its terminal reply, and refresh the local
    /// snapshot. A <c>CommandRejected</c> reply resolves to
    /// <see cref="SyncOutcome.Rejected"/> carrying the server's detail.
    /// </summary>
    /// <param name="session">The transport session.</param>
    /// <param name="timeoutMs">
    /// The drain bound requested (0 or less sends 0).
    /// </param>
    /// <param name="ct">
    /// Cancellation token; the action-owned <see cref="TerminalTimeout"/>
    /// is linked on top of it.
    /// </param>
    public static async Task<SyncActionResult> RunAsync(
        Session session, int timeoutMs = 0, CancellationToken ct = default)
    {
        // The request id is taken first so the reply wait below can be keyed on it.
        uint rid = session.NextRequestId();
        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        // The 35 s limit only bounds the reply wait; the send itself is bounded by the caller's
        // token alone.
        timeoutCts.CancelAfter(TerminalTimeout);
        // The wait is registered before the send so that an early reply is not lost.
        Task<ServerEvent> replyTask = session.AwaitReplyAsync(rid, timeoutCts.Token);
        // A requested timeoutMs of zero or less is sent as 0, which avoids casting a negative int
        // to uint. For example, -5 goes out as 0.
        await session.SendAsync(
            new ClientMessage { RequestId = rid, Sync = new AlteTro.Networking.Protocol.Sync { TimeoutMs = timeoutMs <= 0 ? 0u : (uint)timeoutMs } },
            ct).ConfigureAwait(false);
        ServerEvent reply;
        try
        {
            reply = await replyTask.ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            // The action's own wall bound expired before the ack arrived.
            return new SyncActionResult { Outcome = SyncOutcome.Timeout, GameState = session.Snapshot() };
        }
        if (reply.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected)
        {
            return new SyncActionResult
            {
                Outcome = SyncOutcome.Rejected,
                RejectDetail = reply.CommandRejected.Detail,
                GameState = session.Snapshot(),
            };
        }
        if (reply.PayloadCase != ServerEvent.PayloadOneofCase.SyncAck)
        {
            return new SyncActionResult
            {
                Outcome = SyncOutcome.Rejected,
                RejectDetail = $"unexpected reply payload {reply.PayloadCase}",
                GameState = session.Snapshot(),
            };
        }
        SyncAck ack = reply.SyncAck;
        // A timeout reported by the server also maps to Timeout, the same outcome as the local
        // wait expiring. The drain counters are still filled in from the ack.
        return new SyncActionResult
        {
            Outcome = ack.TimedOut ? SyncOutcome.Timeout : SyncOutcome.Drained,
            ClientsDrained = (int)ack.ClientsDrained,
            DrainMs = (int)ack.DrainMs,
            PendingDispatches = (int)ack.PendingDispatches,
            GameState = session.Snapshot(),
        };
    }
}

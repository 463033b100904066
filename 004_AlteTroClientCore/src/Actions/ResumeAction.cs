using System;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Send <c>Resume{resume_token, last_server_seq}</c> and process the reply.
///
/// This action returns one of four outcomes:
/// <see cref="ResumeOutcome.NoToken"/> (no token cached — caller should
/// fall back to <c>login_existing</c>), <see cref="ResumeOutcome.Accepted"/>
/// (server replayed buffered events), <see cref="ResumeOutcome.Rejected"/> (server
/// replied <c>ResumeRejected</c>), or <see cref="ResumeOutcome.Timeout"/>
/// (server didn't respond — likely transport-level failure; caller should
/// consider tearing the connection down and reconnecting cold.)
/// </summary>
public static class ResumeAction
{
    /// <summary>
    /// Resume gets a longer deadline than a snapshot because the reply may follow replayed events.
    /// </summary>
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(10);

    public static Task<ResumeActionResult> RunAsync(
        Session session,
        CancellationToken ct)
        => RunAsync(session, TerminalTimeout, ct);

    /// <summary>
    /// Internal overload exposing the terminal-reply timeout so tests can
    /// shrink it. Production callers use the public 2-arg form above.
    /// </summary>
    internal static async Task<ResumeActionResult> RunAsync(
        Session session,
        TimeSpan terminalTimeout,
        CancellationToken ct)
    {
        var resumeToken = session.ResumeToken;
        // Both null and empty count as no token; nothing is sent and the caller should log in
        // instead.
        if (string.IsNullOrEmpty(resumeToken))
        {
            return new ResumeActionResult
            {
                Outcome = ResumeOutcome.NoToken,
                GameState = session.Snapshot(),
            };
        }

        // Read before sending so the server replays from the last sequence this session has seen.
        var lastSeq = session.LastServerSeq;

        // Subscribe BEFORE sending so no reply frame can arrive before the
        // subscription is set up.
        var (reader, subscription) = session.Subscribe();
        // Disposing the subscription on every exit path stops frames queuing for a reader nobody
        // drains.
        using (subscription)
        {
            var requestId = session.NextRequestId();
            await session.SendAsync(
                new ClientMessage
                {
                    RequestId = requestId,
                    Resume = new Resume
                    {
                        ResumeToken = resumeToken,
                        LastServerSeq = lastSeq,
                    },
                },
                ct);

            ServerEvent terminal;
            try
            {
                terminal = await SessionEventStream.AwaitFirstAsync(
                    reader,
                    e =>
                        e.PayloadCase == ServerEvent.PayloadOneofCase.ResumeAccepted
                        || e.PayloadCase == ServerEvent.PayloadOneofCase.ResumeRejected,
                    terminalTimeout,
                    "resume",
                    ct);
            }
            catch (Exception) when (!ct.IsCancellationRequested)
            {
                return new ResumeActionResult
                {
                    Outcome = ResumeOutcome.Timeout,
                    GameState = session.Snapshot(),
                };
            }

            if (terminal.PayloadCase == ServerEvent.PayloadOneofCase.ResumeAccepted)
            {
                // Replay counters are only meaningful on Accepted; they stay zero otherwise.
                return new ResumeActionResult
                {
                    Outcome = ResumeOutcome.Accepted,
                    ReplayedFromSeq = terminal.ResumeAccepted.ReplayedFromSeq,
                    ReplayedCount = terminal.ResumeAccepted.ReplayedCount,
                    GameState = session.Snapshot(),
                };
            }

            // Only ResumeAccepted or ResumeRejected can pass the predicate, so this is the
            // rejected case.
            return new ResumeActionResult
            {
                Outcome = ResumeOutcome.Rejected,
                RejectReason = terminal.ResumeRejected.Reason,
                GameState = session.Snapshot(),
            };
        }
    }
}

public sealed class ResumeActionResult
{
    public required ResumeOutcome Outcome { get; init; }
    /// <summary>
    /// Left at default unless Outcome is Rejected.
    /// </summary>
    public ResumeRejected.Types.Reason RejectReason { get; init; }
    public ulong ReplayedFromSeq { get; init; }
    public uint ReplayedCount { get; init; }
    public required GameState GameState { get; init; }
}

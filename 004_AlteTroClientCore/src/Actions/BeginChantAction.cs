using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>begin-chant</c>: open a multi-line chant beat — the caster holds still for the
/// next <c>line_count</c> lines, each sent via <c>chant</c>. Sends a single
/// verb envelope and waits for either a <c>BeginChantResult</c> event (success) or a
/// <c>CommandRejected</c>.
/// </summary>
public static class BeginChantAction
{
    /// <summary>
    /// Runs one <c>begin-chant</c> round-trip carrying <paramref name="lineCount"/>.
    /// <list type="number">
    ///   <item><description>Sends <c>ClientMessage.BeginChant{line_count}</c>.</description></item>
    ///   <item><description>On the gateway's <c>BeginChantResult</c> event, projects it
    ///   into a <see cref="BeginChantActionResult"/> with <c>Began=true</c>.</description></item>
    ///   <item><description>On a <c>CommandRejected</c>, projects it to a
    ///   <c>Began=false</c> result with the reason code and the gateway's
    ///   human-readable wording.</description></item>
    /// </list>
    /// </summary>
    public static Task<BeginChantActionResult> RunAsync(
        Session session, uint lineCount, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { BeginChant = new BeginChant { LineCount = lineCount } },
            verb: "BeginChantResult",
            onEvent: static (evt, s) => evt.PayloadCase switch
            {
                ServerEvent.PayloadOneofCase.BeginChantResult =>
                    new BeginChantActionResult { Began = true, GameState = s.Snapshot() },
                _ => null,
            },
            onRejected: static (s, cr) => new BeginChantActionResult
            {
                Began = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
}

/// <summary>The outcome of a <c>begin-chant</c> round-trip.</summary>
public sealed class BeginChantActionResult
{
    /// <summary>True iff the gateway confirmed the chant opened.</summary>
    public required bool Began { get; init; }

    /// <summary>The gateway's refusal reason — populated iff <see cref="Began"/> is false.</summary>
    public CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>The gateway's refusal wording (prefix dropped) — populated iff <see cref="Began"/> is false and the gateway supplied one; the client renders this verbatim.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The character's state after the round-trip.</summary>
    public required GameState GameState { get; init; }
}

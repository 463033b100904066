using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>chant</c>: speak a chant line — on its own or as a line of an open
/// <see cref="BeginChantAction"/> beat. Sends a single <c>Chant</c> verb
/// envelope; the gateway's <c>ChatReceived</c> echo, sent in reply to it, resolves it.
/// </summary>
public static class ChantAction
{
    /// <summary>
    /// Runs one chant round-trip.
    /// <list type="number">
    ///   <item><description>Sends <c>ClientMessage.Chant{text}</c>.</description></item>
    ///   <item><description>On the gateway's <c>ChatReceived</c> echo in reply to this request,
    ///   the result is <c>Spoken=true</c>; another speaker's line does not end the wait.</description></item>
    ///   <item><description>On a <c>CommandRejected</c>, projects into a refusal with
    ///   the reason code and the gateway's wording.</description></item>
    /// </list>
    /// </summary>
    public static Task<ChantActionResult> RunAsync(
        Session session, string text, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { Chant = new Chant { Text = text } },
            verb: "ChatReceived",
            onEvent: static (evt, s) => evt.PayloadCase switch
            {
                ServerEvent.PayloadOneofCase.ChatReceived when evt.InReplyTo != 0 =>
                    new ChantActionResult { Spoken = true, GameState = s.Snapshot() },
                _ => null,
            },
            onRejected: static (s, cr) => new ChantActionResult
            {
                Spoken = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
}

/// <summary>The outcome of a <c>chant</c> round-trip.</summary>
public sealed class ChantActionResult
{
    /// <summary>True iff the gateway echoed the chant. False is the rejected path.</summary>
    public required bool Spoken { get; init; }

    /// <summary>The gateway's refusal reason — populated iff <see cref="Spoken"/> is false.</summary>
    public CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>The gateway's refusal wording (prefix dropped) — populated iff <see cref="Spoken"/> is false and the gateway supplied one; the client renders this verbatim.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The character's state after the round-trip.</summary>
    public required GameState GameState { get; init; }
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>assail</c>: take one swing with the basic attack. Sends
/// <c>ClientMessage.assail</c> and resolves on the gateway's
/// <c>AssailResult</c> terminal. A refusal comes back as the
/// gateway's own reason + wording.
/// </summary>
public static class AssailAction
{
    /// <summary>
    /// Runs one assail round-trip. Only an AssailResult event resolves it; any other event maps to
    /// null, which leaves the wait open. A refusal reports Used=false with the gateway's reason and
    /// wording. The verb string here is the terminal's name rather than a command name, unlike
    /// add-to-group. The request carries no target, so the gateway decides what the swing hits.
    /// </summary>
    public static Task<AssailActionResult> RunAsync(
        Session session, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { Assail = new Assail() },
            verb: "AssailResult",
            onEvent: static (evt, s) => evt.PayloadCase switch
            {
                ServerEvent.PayloadOneofCase.AssailResult =>
                    new AssailActionResult { Used = true, GameState = s.Snapshot() },
                _ => null,
            },
            onRejected: static (s, cr) => new AssailActionResult
            {
                Used = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
}

/// <summary>The outcome of an assail round-trip.</summary>
public sealed class AssailActionResult
{
    /// <summary>True iff the gateway resolved a swing.</summary>
    public required bool Used { get; init; }

    /// <summary>The gateway's refusal reason — populated iff <see cref="Used"/> is false.</summary>
    public CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>The gateway's refusal wording (prefix dropped) — populated iff <see cref="Used"/> is false and the gateway supplied one; the client renders this verbatim.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The character's state after the round-trip.</summary>
    public required GameState GameState { get; init; }
}

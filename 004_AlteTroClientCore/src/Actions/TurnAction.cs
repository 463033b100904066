namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The turn-in-place verb: rotates the logged-in character in place and
/// waits for the <c>EntityTurned</c> reply.
/// </summary>
public static class TurnAction
{
    /// <summary>
    /// Send a <c>Turn { direction }</c> request and wait for its terminal
    /// result; the result carries the session snapshot taken on the reply.
    /// </summary>
    public static Task<TurnActionResult> RunAsync(Session session, AlteTro.Networking.Protocol.Direction direction, CancellationToken ct, uint? requestId = null) =>
        VerbRunner.RunAsync<TurnActionResult>(
            session,
            new AlteTro.Networking.Protocol.ClientMessage { Turn = new AlteTro.Networking.Protocol.Turn { Direction = direction } },
            "turn",
            (evt, s) =>
            {
                // Any event other than EntityTurned yields null, so it is not treated as the
                // terminal reply for the turn.
                if (evt.PayloadCase != AlteTro.Networking.Protocol.ServerEvent.PayloadOneofCase.EntityTurned)
                {
                    return null;
                }

                // The snapshot is taken when this reply is mapped, so it reflects the state at the
                // time of the turn reply.
                return new TurnActionResult { Turned = true, Facing = evt.EntityTurned.Facing, GameState = s.Snapshot() };
            },
            (s, cr) => new TurnActionResult { Turned = false, RejectReason = cr?.Reason, RejectDetail = VerbRunner.RejectDetail(cr), GameState = s.Snapshot() },
            ct,
            requestId);
}

/// <summary>
/// Result of <see cref="TurnAction.RunAsync"/>: whether the turn was
/// applied (EntityTurned — final facing + the post-turn snapshot) or
/// refused (CommandRejected, or no reply at all).
/// </summary>
public sealed class TurnActionResult
{
    /// <summary>True when the server's EntityTurned arrived.</summary>
    public required bool Turned { get; init; }

    /// <summary>The applied facing; only meaningful when <see cref="Turned"/> is true.</summary>
    public AlteTro.Networking.Protocol.Direction Facing { get; init; }

    /// <summary>
    /// The server's rejection reason, or <c>null</c> when no CommandRejected reply arrived.
    /// </summary>
    public AlteTro.Networking.Protocol.CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>Human-readable detail for <see cref="RejectReason"/>.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The client's snapshot after the reply.</summary>
    public required GameState GameState { get; init; }
}

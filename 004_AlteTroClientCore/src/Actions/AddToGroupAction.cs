using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>add-to-group</c>: ask the gateway to add the player at the supplied serial to
/// the caller's group. Sends a single <c>AddToGroup</c> verb envelope and
/// waits for the gateway's answer.
/// </summary>
/// <remarks>
/// The terminal is <c>AddToGroupResult</c> on success. Any
/// <see cref="CommandRejected"/> along the way projects to a refusal the caller
/// renders verbatim — the gateway already populated the human-readable reason.
/// </remarks>
public static class AddToGroupAction
{
    /// <summary>
    /// Runs one add-to-group round-trip against the given target.
    /// <list type="number">
    ///   <item><description>Sends <c>ClientMessage.AddToGroup{target_serial}</c>.</description></item>
    ///   <item><description>On the gateway's <c>AddToGroupResult</c> event, reports
    ///   <see cref="AddToGroupActionResult.Added"/>.</description></item>
    ///   <item><description>Otherwise projects the terminal <c>CommandRejected</c>
    ///   into a refusal with the reason code <i>and</i> its human-readable gateway
    ///   detail.</description></item>
    /// </list>
    /// </summary>
    public static Task<AddToGroupActionResult> RunAsync(
        Session session, uint targetSerial, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { AddToGroup = new AddToGroup { TargetSerial = targetSerial } },
            verb: "add-to-group",
            onEvent: static (evt, s) => evt.PayloadCase switch
            {
                ServerEvent.PayloadOneofCase.AddToGroupResult => new AddToGroupActionResult
                {
                    Added = true,
                    GameState = s.Snapshot(),
                },
                _ => null,
            },
            onRejected: static (s, cr) => new AddToGroupActionResult
            {
                Added = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
}

/// <summary>The outcome of an <c>add-to-group</c> round-trip.</summary>
public sealed class AddToGroupActionResult
{
    /// <summary>True iff the gateway confirmed the target joined the inviter's group.</summary>
    public required bool Added { get; init; }

    /// <summary>The gateway's refusal reason — populated iff <see cref="Added"/> is false.</summary>
    public CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>The gateway's human-readable refusal detail (e.g. <c>"Alice is already in a group."</c>), when it sent one. The client renders this, never the raw name. <c>null</c> on a success.</summary>
    public string? RejectDetail { get; init; }

    /// <summary>The character's state immediately after the round-trip.</summary>
    public required GameState GameState { get; init; }
}

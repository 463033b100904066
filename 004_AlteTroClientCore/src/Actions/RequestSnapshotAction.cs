using System;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Resync one view's worth of state. The reply's content is the view kind, so
/// this action runs a hand-rolled predicate rather than going through
/// <see cref="VerbRunner"/>.
/// </summary>
public static class RequestSnapshotAction
{
    /// <summary>Deadline for the terminal reply.</summary>
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// <see cref="ViewKind"/> values that have a per-kind terminal reply.
    /// </summary>
    private static bool MatchesSnapshotKind(ServerEvent.PayloadOneofCase payload, ViewKind kind) => (payload, kind) switch
    {
        (ServerEvent.PayloadOneofCase.CharacterSnapshot, ViewKind.Character) => true,
        (ServerEvent.PayloadOneofCase.StatsSnapshot, ViewKind.Stats) => true,
        (ServerEvent.PayloadOneofCase.InventorySnapshot, ViewKind.Inventory) => true,
        (ServerEvent.PayloadOneofCase.EquipmentSnapshot, ViewKind.Equipment) => true,
        (ServerEvent.PayloadOneofCase.SkillsSnapshot, ViewKind.Skills) => true,
        (ServerEvent.PayloadOneofCase.SpellsSnapshot, ViewKind.Spells) => true,
        (ServerEvent.PayloadOneofCase.ViewportSnapshot, ViewKind.Viewport) => true,
        (ServerEvent.PayloadOneofCase.EffectsSnapshot, ViewKind.Effects) => true,
        (ServerEvent.PayloadOneofCase.CastingSnapshot, ViewKind.Casting) => true,
        (ServerEvent.PayloadOneofCase.GroupState, ViewKind.Social) => true,
        (ServerEvent.PayloadOneofCase.StatusIndicators, ViewKind.Status) => true,
        (ServerEvent.PayloadOneofCase.PanelsSnapshot, ViewKind.Panels) => true,
        (ServerEvent.PayloadOneofCase.QuestLog, ViewKind.Quests) => true,
        _ => false,
    };

    /// <summary>
    /// Issue a snapshot request and wait for the matching terminal reply. On
    /// success, returns the kind whose reply was observed. Latest game state
    /// is always captured on the result for handler inspection.
    /// </summary>
    public static async Task<RequestSnapshotActionResult> RunAsync(
        Session session,
        ViewKind kind,
        CancellationToken ct)
    {
        // Unspecified has no terminal reply to match, so it is refused locally without sending
        // anything.
        if (kind == ViewKind.Unspecified)
        {
            return new RequestSnapshotActionResult
            {
                Outcome = RequestSnapshotOutcome.Rejected,
                Kind = kind,
                GameState = session.Snapshot(),
            };
        }

        var requestId = session.NextRequestId();
        // Linked to the caller's token so either the caller or the five-second deadline ends the
        // wait.
        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeoutCts.CancelAfter(TerminalTimeout);

        // The reply wait is registered before sending so a fast reply with this request id cannot
        // be missed.
        var replyTask = session.AwaitReplyAsync(requestId, timeoutCts.Token);
        // Sent with the caller's token, not the timeout one, so the deadline covers only the wait
        // for the reply.
        await session.SendAsync(
            new ClientMessage
            {
                RequestId = requestId,
                RequestSnapshot = new RequestSnapshot { Kind = kind },
            },
            ct);

        ServerEvent reply;
        try
        {
            reply = await replyTask;
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            // Server didn't reply within the deadline (or session ended).
            return new RequestSnapshotActionResult
            {
                Outcome = RequestSnapshotOutcome.Timeout,
                Kind = kind,
                GameState = session.Snapshot(),
            };
        }

        // RejectReason is filled only on this path; the other Rejected results leave it at its
        // default.
        if (reply.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected)
        {
            return new RequestSnapshotActionResult
            {
                Outcome = RequestSnapshotOutcome.Rejected,
                Kind = kind,
                RejectReason = reply.CommandRejected.Reason,
                GameState = session.Snapshot(),
            };
        }

        // The payload kind must pair with the requested view, and an Unspecified ViewKind on the
        // reply is still accepted.
        if (MatchesSnapshotKind(reply.PayloadCase, kind)
            && (reply.ViewKind == kind || reply.ViewKind == ViewKind.Unspecified))
        {
            return new RequestSnapshotActionResult
            {
                Outcome = RequestSnapshotOutcome.Accepted,
                Kind = kind,
                GameState = session.Snapshot(),
            };
        }

        // Server replied with something else entirely (e.g. a different view kind).
        return new RequestSnapshotActionResult
        {
            Outcome = RequestSnapshotOutcome.Rejected,
            Kind = kind,
            GameState = session.Snapshot(),
        };
    }
}

/// <summary>
/// Three-state outcome of a snapshot request.
/// </summary>
public sealed class RequestSnapshotActionResult
{
    public required RequestSnapshotOutcome Outcome { get; init; }
    public required ViewKind Kind { get; init; }
    /// <summary>Set only when <see cref="Outcome"/> is <see cref="RequestSnapshotOutcome.Rejected"/>.</summary>
    public CommandRejected.Types.Reason RejectReason { get; init; }
    /// <summary>
    /// GameState is captured on every outcome, including local refusal and timeout.
    /// </summary>
    public required GameState GameState { get; init; }
}

/*
 * Asks the server to pick up from a map position and maps either the PickupResult or a rejection
 * into a PickupActionResult, leaving the waiting to VerbRunner.RunAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public sealed class PickupActionResult
{
    /// <summary>
    /// Null only on the rejection path. Any PickupResult fills it whatever its outcome, so a null
    /// Outcome is what tells a rejection from an answered pickup.
    /// </summary>
    public PickupResult.Types.Outcome? Outcome { get; init; }

    public uint Slot { get; init; }

    public uint Gold { get; init; }

    public CommandRejected.Types.Reason? RejectReason { get; init; }

    public string? RejectDetail { get; init; }

    public required GameState GameState { get; init; }
}

public static class PickupAction
{
    public static Task<PickupActionResult> RunAsync(
        Session session,
        int sourceX, int sourceY,
        CancellationToken ct)
    {
        var message = new ClientMessage
        {
            Pickup = new Pickup
            {
                Source = new Position { X = sourceX, Y = sourceY }
            }
        };

        // Slot and Gold are copied unchanged from the PickupResult. On rejection they stay 0, and
        // RejectReason is null when the CommandRejected is null.
        return VerbRunner.RunAsync(
            session,
            message,
            "pickup",
            onEvent: (ServerEvent evt, Session s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.PickupResult ? null :
                    new PickupActionResult
                    {
                        Outcome = evt.PickupResult.Outcome,
                        Slot = evt.PickupResult.Slot,
                        Gold = evt.PickupResult.Gold,
                        GameState = s.Snapshot(),
                    },
            onRejected: (Session s, CommandRejected? cr) => new PickupActionResult
            {
                Outcome = null,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct
        );
    }
}

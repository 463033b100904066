using AlteTro.Client.Core;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

// The `/trade` verb family: each verb sends one client message through
// VerbRunner and maps the reply with TradeActionResult.Map.

/// <summary>
/// <c>/trade direct &lt;name&gt;</c>: request a trade with the player
/// identified by <paramref name="targetSerial"/>.
/// </summary>
public static class RequestTradeAction
{
    /// <summary>Run the action.</summary>
    public static Task<TradeActionResult> RunAsync(Session session, uint targetSerial, CancellationToken ct) =>
        VerbRunner.RunAsync<TradeActionResult>(
            session,
            new ClientMessage { RequestTrade = new AlteTro.Networking.Protocol.RequestTrade { TargetSerial = targetSerial } },
            "request-trade",
            TradeActionResult.Map,
            ct);
}

/// <summary>
/// <c>/trade offer LINE ... gold N</c>: send the full intended offer
/// (<see cref="UpdateTradeOffer"/>) for the given trade: every offered
/// inventory slot with its quantity, plus the gold amount.
/// </summary>
public static class UpdateTradeOfferAction
{
    /// <summary>Run the action.</summary>
    public static Task<TradeActionResult> RunAsync(
        Session session, uint tradeId, IEnumerable<TradeOfferLine> lines, uint gold, CancellationToken ct)
    {
        // The message carries the complete offer rather than a change, so lines left out here are
        // not offered.
        var offer = new UpdateTradeOffer { TradeId = tradeId, Gold = gold };
        // Each line is sent as it is given, with no merging of duplicate slots and no check on
        // quantity; an empty sequence sends an offer with gold only.
        foreach (TradeOfferLine line in lines)
        {
            offer.Items.Add(new TradeOfferSlot { InventorySlot = line.Slot, Quantity = line.Quantity });
        }

        // Like the other trade verbs, this runs through VerbRunner and maps the reply with
        // TradeActionResult.Map.
        return VerbRunner.RunAsync<TradeActionResult>(
            session,
            new ClientMessage { UpdateTradeOffer = offer },
            "update-trade-offer",
            TradeActionResult.Map,
            ct);
    }
}

/// <summary>
/// <c>/trade accept R</c> / <c>/trade unaccept R</c>: set this party's
/// accept flag against an explicit revision.
/// </summary>
public static class SetTradeAcceptedAction
{
    /// <summary>Run the action.</summary>
    public static Task<TradeActionResult> RunAsync(
        Session session, uint tradeId, uint revision, bool accepted, CancellationToken ct) =>
        VerbRunner.RunAsync<TradeActionResult>(
            session,
            new ClientMessage { SetTradeAccepted = new AlteTro.Networking.Protocol.SetTradeAccepted { TradeId = tradeId, Revision = revision, Accepted = accepted } },
            "set-trade-accepted",
            TradeActionResult.Map,
            ct);
}

/// <summary>
/// <c>/trade cancel</c>: cancel the given trade.
/// </summary>
public static class CancelTradeAction
{
    /// <summary>Run the action.</summary>
    public static Task<TradeActionResult> RunAsync(Session session, uint tradeId, CancellationToken ct) =>
        VerbRunner.RunAsync<TradeActionResult>(
            session,
            new ClientMessage { CancelTrade = new AlteTro.Networking.Protocol.CancelTrade { TradeId = tradeId } },
            "cancel-trade",
            TradeActionResult.Map,
            ct);
}

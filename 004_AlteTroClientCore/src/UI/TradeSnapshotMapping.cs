using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

public static class TradeSnapshotMapping
{
    public static TradeSnapshotState FromProto(TradeSnapshot snapshot)
    {
        return new TradeSnapshotState(
            snapshot.TradeId,
            snapshot.Revision,
            snapshot.Them?.Serial ?? 0,
            new ExchangeView(
                snapshot.You?.Name ?? string.Empty,
                snapshot.Them?.Name ?? string.Empty,
                ToOffer(snapshot.You),
                ToOffer(snapshot.Them)));
    }

    private static ExchangeOfferView ToOffer(TradeParticipant? participant)
    {
        if (participant is null)
        {
            // A missing side shows as an empty offer that is not accepted and has room.
            return new ExchangeOfferView(Array.Empty<ExchangeItemView>(), 0, false, CanReceive: true);
        }

        var items = new List<ExchangeItemView>(participant.Items.Count);
        foreach (TradeOfferItem item in participant.Items)
        {
            items.Add(new ExchangeItemView(
                item.Name,
                string.Empty,
                item.Quantity == 0 ? 1 : item.Quantity,
                item.Sprite,
                item.Color));
        }
        // The view stores whether the participant has room to receive, the inverse of OutOfRoom.
        return new ExchangeOfferView(items, participant.Gold, participant.Accepted, !participant.OutOfRoom);
    }
}

namespace AlteTro.Client.Core.UI;

/// <summary>One snapshot's state, stamped with its revision: the trade it belongs to, its
/// partner (0 when there is none), and the view drawn from it. A record rather than a class:
/// the comparison the handler makes is "is anything different", and deriving it field by
/// field forgets a field added later — the view most of all, which is the snapshot.</summary>
public sealed record TradeSnapshotState(uint TradeId, uint Revision, uint PartnerSerial, ExchangeView View);

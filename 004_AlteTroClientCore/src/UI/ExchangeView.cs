/*
 * Holds both parties' names and offer views for displaying one exchange.
 */
namespace AlteTro.Client.Core.UI;

public sealed record ExchangeView(
    string SelfName,
    string PartnerName,
    ExchangeOfferView Self,
    ExchangeOfferView Partner);

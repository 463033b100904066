/*
 * Immutable records carry the main window's display data for an exchange: element badge styling,
 * both sides' status texts and button flags, and each offer's items and gold.
 */
using System.Collections.Generic;

namespace AlteTro.Client.Core.UI;

public readonly record struct ElementBadgeStyle(string DisplayName, ElementRgb Color);

public readonly record struct ExchangeStatusState(
    string PartnerStatusText,
    bool PartnerAccepted,
    string SelfStatusText,
    bool SelfAccepted,
    string AcceptButtonText,
    bool AcceptButtonRetracts,
    bool AcceptButtonDisabled,
    ExchangeStage Stage,
    string CenterCaption,
    string RoomWarning);

public readonly record struct ExchangeItemView(
    string Name,
    string Detail,
    uint Quantity,
    uint SpriteId,
    uint Color);

/// <summary>
/// A sealed class record, unlike the structs above; CanReceive is true unless a caller passes
/// false.
/// </summary>
public sealed record ExchangeOfferView(
    IReadOnlyList<ExchangeItemView> Items,
    uint Gold,
    bool Accepted,
    bool CanReceive = true);

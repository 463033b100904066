namespace AlteTro.Client.Core.UI;

/// <summary>
/// Derives the trade window's status ribbon from a pure exchange snapshot,
/// so all client shells show the SAME wording and states instead of each
/// reconstructing it — it only needs the ExchangeView snapshot and the
/// partner name.
/// </summary>
public static class ExchangeStatus
{
    /// <summary>Used when the snapshot has no (usable) partner name.</summary>
    private const string UnknownPartner = "your partner";

    /// <summary>
    /// Builds the whole ribbon from one snapshot. With one side accepted the stage stays
    /// Negotiating, and only when both sides have accepted is it Executing.
    /// </summary>
    public static ExchangeStatusState Compute(ExchangeView view)
    {
        // A null, empty or whitespace partner name reads as "your partner". Otherwise the name is
        // trimmed so the labels don't carry stray spaces.
        string partner = string.IsNullOrWhiteSpace(view.PartnerName)
            ? UnknownPartner
            : view.PartnerName.Trim();
        bool bothAccepted = view.Self.Accepted && view.Partner.Accepted;

        // The room warning is shown only while the player has not accepted.
        string warning = RoomWarningFor(view, partner);

        // AcceptButtonDisabled needs both a non-empty warning and the player not having accepted. The
        // RoomWarning text is still filled in after acceptance, so shells should gate on AcceptButtonDisabled
        // rather than on the text.
        return new ExchangeStatusState(
            PartnerStatusText: view.Partner.Accepted ? partner + " accepted" : "Waiting for " + partner + "…",
            PartnerAccepted: view.Partner.Accepted,
            SelfStatusText: view.Self.Accepted ? "You accepted" : "You haven't accepted",
            SelfAccepted: view.Self.Accepted,
            AcceptButtonText: view.Self.Accepted ? "Accepted ✓" : "Accept Trade",
            AcceptButtonRetracts: view.Self.Accepted,
            AcceptButtonDisabled: warning.Length > 0 && !view.Self.Accepted,
            Stage: bothAccepted
                ? ExchangeStage.Executing
                : ExchangeStage.Negotiating,
            CenterCaption: bothAccepted
                ? "Both accepted"
                : "Pending",
            RoomWarning: warning);
    }

    /// <summary>
    /// The accept-blocked hint — empty when nobody would be short a slot.
    /// "Both" reads before either one, with its own wording.
    /// </summary>
    private static string RoomWarningFor(ExchangeView view, string partner)
    {
        // "Partner short" means the player can't receive and the partner offers at least one item.
        // An empty offer never warns, even when the player has no room.
        bool partnerShort = !view.Self.CanReceive && view.Partner.Items.Count > 0;
        bool selfShort = !view.Partner.CanReceive && view.Self.Items.Count > 0;
        // The tuple order is (partnerShort, selfShort), so (true, false) is the player lacking
        // room for the partner's items, not the partner lacking room.
        return (partnerShort, selfShort) switch
        {
            (true, true) => "Neither of you has room for this trade.",
            (true, false) => "You don't have room for everything " + partner + " is offering.",
            (false, true) => partner + " doesn't have room for everything you're offering.",
            _ => string.Empty,
        };
    }
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Operator-facing captions for the screenplay-chrome buttons: the spec defines their
/// behaviour, NOT their labels.
/// The screenplay's OWN words are "Return to Top" (a selectable list entry) and "Cancel"
/// (the Duradel stand-down prompt); "Close" stays distinct from "Return to Top".
/// Presentation copy, not protocol — it must not be frozen where structured data exists.
/// </summary>
internal static class DialogueChromeLabel
{
    /// <summary>The caption for a chrome action; empty for anything unmapped.</summary>
    internal static string For(ChromeAction action) => action switch
    {
        ChromeAction.ReturnToTop => "Return to Top",
        ChromeAction.Cancel => "Cancel",
        ChromeAction.Close => "Close",
        _ => string.Empty,
    };
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Operator-facing captions for the screenplay-chrome buttons (screen-descriptor spec
/// slice 6 step 1, "Not yet certain"): the spec defines their behaviour, NOT their labels.
/// The screenplay's OWN words are "Return to Top" (a selectable list entry) and "Cancel"
/// (the Duradel stand-down prompt); "Close" stays distinct from "Return to Top"
/// (dialogue-refactor/client-responsibilities.md §5). Presentation copy, not
/// protocol — rule 21.8 forbids freezing it where structured data exists.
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

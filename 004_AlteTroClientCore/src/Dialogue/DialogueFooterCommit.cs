using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Which halves of the dialogue FOOTER (the slot under the chrome bar) commit
/// the CURRENT screenplay node. The footer was click-only at first; the number INPUT and
/// the appearance input came next, and this adds the keyboard — so Enter (and
/// Escape) act on the staged chrome button, the one trivially-true case of the session
/// hand roots being chrome + current-node. Pure naming logic; the wiring reads it.
/// </summary>
internal static class DialogueFooterCommit
{
    /// <summary>The footer's commit halves.</summary>
    internal enum CommitKind
    {
        /// <summary>Nothing commits (no declaration / the prompt-text footer).</summary>
        None,

        /// <summary>A selectable list: the STAGED option row activates (the same path a
        /// click takes) — list-first persists on BOTH surfaces (a product decision).</summary>
        ListSelection,

        /// <summary>The INPUT half: the number field submits its bounded value.</summary>
        NumberSubmit,

        /// <summary>The INPUT half: the text field submits its bounded value.</summary>
        TextSubmit,

        /// <summary>The picker half: the staged selection submits (prices are validated
        /// separately — the merchant direction's hard gate).</summary>
        AppearanceSelect,
    }

    /// <summary>
    /// What the footer's Next button or Enter COMMITS on the CURRENT node. Every selectable
    /// list commits its STAGED row (≥1 option declared, always); a
    /// screenplay PROMPT (text / number / text+buttons) holds no selection, so its commit is
    /// its own half. Input halves carry no meaning while their half is hidden, so a kind is
    /// named for the half the payload fills.
    /// </summary>
    internal static (CommitKind Kind, string Label) For(DialogueScreen.PayloadOneofCase payload)
        => payload switch
        {
            DialogueScreen.PayloadOneofCase.TextChoice
                or DialogueScreen.PayloadOneofCase.Buy
                or DialogueScreen.PayloadOneofCase.Sell
                or DialogueScreen.PayloadOneofCase.Withdraw
                or DialogueScreen.PayloadOneofCase.Deposit
                or DialogueScreen.PayloadOneofCase.Repair
                or DialogueScreen.PayloadOneofCase.LearnSkill
                or DialogueScreen.PayloadOneofCase.ForgetSkill
                or DialogueScreen.PayloadOneofCase.LearnSpell
                or DialogueScreen.PayloadOneofCase.ForgetSpell
                or DialogueScreen.PayloadOneofCase.PlayerPicker => (CommitKind.ListSelection, "Next"),
            DialogueScreen.PayloadOneofCase.NumberInput
                => (CommitKind.NumberSubmit, "Submit"),
            DialogueScreen.PayloadOneofCase.TextInput
                => (CommitKind.TextSubmit, "Submit"),
            DialogueScreen.PayloadOneofCase.Appearance
                => (CommitKind.AppearanceSelect, "Next"),
            _ => (CommitKind.None, string.Empty),
        };
}

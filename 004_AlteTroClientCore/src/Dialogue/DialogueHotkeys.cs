using System.Collections.Generic;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Option hotkeys: the CALLER's printed number
/// beside each selectable row, and the KeyDigit mapping the legacy OPTION_GRAPHIC client
/// used. Raw numbers only — prompts, navigation, chrome, footer and list rows carry
/// none. Beyond-nine numbers print NO key, and a duplicated number selects nothing.
/// </summary>
internal static class DialogueHotkeys
{
    /// <summary>The largest printable hotkey (a single digit).</summary>
    internal const uint MaxHotkey = 9;

    /// <summary>The caller's printed number for the option at zero-based <paramref name="index"/>:
    /// the declared <see cref="Option.Hotkey"/>, else the ORDINAL position+1 for the first nine
    /// zero-hotkey options (canon: OptionReTalk / OptionProcessID print i+1 for every row —
    /// the ordinal carries NO away-from-default signal, so a dialog-writer option that declared
    /// k=1 at display position 2 honestly shows its printed 2; only the DECLARED path certifies
    /// k/Enter). Zero past nine (no number printed); a hand option declaring more than nine
    /// prints NOTHING — no invented digit, no stolen key.</summary>
    internal static uint NumberFor(Option option, int index)
        => option.Hotkey != 0 ? option.Hotkey
            : index < (int)MaxHotkey ? (uint)(index + 1) : 0;

    /// <summary>The key LABEL ("1".."9") for a printed number, or empty for none.</summary>
    internal static string KeyLabelFor(uint number)
        => number > 0 && number <= MaxHotkey ? number.ToString() : string.Empty;

    /// <summary>The option INDEX a number key selects on the CURRENT screen: the unique
    /// option whose printed number (<see cref="NumberFor"/>) is the pressed digit, for digits
    /// 1-9 ONLY. -1 for no match or more than one (including zero: 0 means "no hotkey" in the
    /// protocol and must NEVER match one). Enter stays on the staged row; this is PER SCREEN
    /// (staging resets per node). A zero-hotkey option 10+ prints nothing and stays
    /// UNREACHABLE by key.</summary>
    internal static int IndexForDigit(IReadOnlyList<Option> options, uint digit)
    {
        // Zero is excluded because the protocol uses it to mean "no hotkey". Without this check,
        // every option at position 10 or later, each numbered 0, would compete for the key.
        if (digit is > MaxHotkey or 0)
        {
            return -1;
        }

        // A duplicated printed number is not a key.
        var match = -1;
        // The loop must scan to the end rather than stop at the first hit, or a later duplicate
        // number would go unnoticed.
        for (var i = 0; i < options.Count; i++)
        {
            // A declared hotkey can equal a position-derived number. For example, an option at
            // index 0 prints 1, and another option that declares 1 makes that key ambiguous.
            if (NumberFor(options[i], i) == digit)
            {
                if (match >= 0)
                {
                    return -1; // ambiguous: more than one option carries this number
                }

                match = i;
            }
        }

        return match;
    }
}

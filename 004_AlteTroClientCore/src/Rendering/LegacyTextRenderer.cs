using System.Collections.Generic;
using System.Text;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Converts legacy <c>{=X</c> color codes into engine-agnostic
/// BBCode markup. Pure string transform; no engine references.
/// </summary>
/// <remarks>
/// Input forms:
/// <code>
/// {=X   close any open color run, then open a run with the palette color of X
///       (unknown codes only close)
/// [     bracket opener; rewritten as [lb] so the engine doesn't treat it
///       as a tag delimiter
/// any other char    literal pass-through
/// </code>
/// Each code maps to a 6-digit RGB hex string (8 digits for the transparent
/// entry) the engine then wraps in its own color tag.
/// </remarks>
public static class LegacyTextRenderer
{
    /// <summary>
    /// The h and a entries share a hex, as do d and r, e and v, and o and w; the codes are kept
    /// apart so each stays a valid key.
    /// </summary>
    private static readonly IReadOnlyDictionary<char, string> Palette = new Dictionary<char, string>
    {
        ['a'] = "bbbbbb", // Gray
        ['b'] = "ff3c52", // Red
        ['c'] = "ffe73b", // Yellow
        ['d'] = "00a000", // Green
        ['e'] = "7fa7f3", // LightSteelBlue
        ['f'] = "827be8", // Violet
        ['g'] = "dbdbdb", // White

        // Gray-shade variants
        ['h'] = "bbbbbb", // ClearGrayScale = RGB(187,187,187)
        ['i'] = "979797", // MuteGrayScale  = RGB(151,151,151)
        ['j'] = "939393", // DarkGrayScale  = RGB(147,147,147)
        ['k'] = "8f8f8f", // GrayScale      = RGB(143,143,143)
        ['l'] = "8c8c8c", // LightGrayScale = RGB(140,140,140)
        ['m'] = "8a8a8a", // ShadowGrayScale= RGB(138,138,138)
        ['n'] = "898989", // DimGrayScale   = RGB(137,137,137)

        ['o'] = "f75b8f", // MagentaScale (pink)   = RGB(247,91,143)
        ['p'] = "d74fd7", // PurpleScale   (violet)= RGB(215,79,215)
        ['q'] = "00ff00", // HazelScale / LightGreenScale = RGB(0,255,0)
        ['r'] = "00a000", // GreenScale / Blessed   = RGB(0,160,0)
        ['s'] = "f38f1b", // AmberScale    (orange)= RGB(243,143,27)
        ['t'] = "ca743d", // DarkAmberScale(brown) = RGB(202,116,61)
        ['u'] = "ffffff", // WhiteScale / CreameScale = RGB(255,255,255)
        ['v'] = "7fa7f3", // LightBlueScale / SkyBlueScale = RGB(127,167,243)
        ['w'] = "f75b8f", // Pink          = RGB(247,91,143)
        ['x'] = "00000000", // TransparentScale
    };

    /// <summary>Returns the palette hex for a single-character color code, or false if unmapped.</summary>
    public static bool TryGetColor(char code, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? hex) => Palette.TryGetValue(code, out hex);

    /// <summary>True if <paramref name="source"/> has a complete 3-character color code starting at <paramref name="index"/>.</summary>
    internal static bool StartsColorCode(string source, int index) =>
        index + 2 < source.Length && source[index] == '{' && source[index + 1] == '=';

    /// <summary>
    /// Consumes the 3-character color code at <paramref name="index"/>, appending any
    /// open or close markup to <paramref name="sb"/>. Advances <paramref name="index"/> past it.
    /// </summary>
    internal static void ConsumeColorCode(string source, ref int index, StringBuilder sb, ref string? openHex)
    {
        // Runs never nest: every code closes the open run first, so the output has at most one
        // open color tag.
        if (openHex is not null)
        {
            // Close the current color run if one is open.
            sb.Append("[/color]");
            openHex = null;
        }

        // An unknown code closes the run and opens nothing, so the text after it has no color.
        if (TryGetColor(source[index + 2], out var hex))
        {
            // Known code: open a new color run.
            sb.Append("[color=#").Append(hex).Append(']');
            openHex = hex;
        }
        // Unknown codes: treat as already-closed, remain no-op.

        index += 3;
    }

    /// <summary>
    /// Converts a legacy <c>{=X</c> string into BBCode (<c>[color=#hex]...[/color]</c>).
    /// Bracket opens (<c>[</c>) are escaped as <c>[lb]</c> so Godot's RichTextLabel doesn't
    /// misinterpret them as BBCode tag openers.
    /// </summary>
    /// <returns>BBCode string; empty input returns empty string.</returns>
    public static string ToBbcode(string? source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return string.Empty;
        }

        // Initial capacity: source length plus some headroom for the markup.
        var sb = new StringBuilder(source.Length + 32);
        var i = 0;
        string? openHex = null;

        while (i < source.Length)
        {
            if (StartsColorCode(source, i))
            {
                ConsumeColorCode(source, ref i, sb, ref openHex);
                continue;
            }

            // Only the left bracket is escaped; a lone right bracket cannot open a tag.
            if (source[i] == '[')
            {
                // Godot's RichTextLabel parses "[" as a BBCode tag opener unless
                // we explicitly escape it with "[lb]" (left bracket markup token).
                sb.Append("[lb]");
                i++;
                continue;
            }

            sb.Append(source[i]);
            i++;
        }

        // Close any still-open color run so the engine doesn't bleed the last
        // color into subsequent non-colored text.
        if (openHex is not null)
        {
            sb.Append("[/color]");
        }

        return sb.ToString();
    }
}

/*
 * Shared stack-quantity wording: counts print with invariant thousands separators, so 1234 reads
 * "1,234".
 */
using System.Globalization;

namespace AlteTro.Client.Core.UI;

internal static class StackQuantityCopy
{
    public static bool NeedsPrompt(uint ceiling) => ceiling > 1;

    public static string Available(string itemName, uint stackCount)
    {
        // A blank or whitespace name reads as "You have 3 of these."
        string item = string.IsNullOrWhiteSpace(itemName) ? "of these" : itemName.Trim();
        return $"You have {Grouped(stackCount)} {item}.";
    }

    public static string Grouped(uint value) =>
        value.ToString("N0", CultureInfo.InvariantCulture);
}

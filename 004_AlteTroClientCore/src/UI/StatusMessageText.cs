using System.Text.RegularExpressions;

namespace AlteTro.Client.Core.UI;

public static partial class StatusMessageText
{
    /// <summary>
    /// Removes Chaos image tags before a server line appears in visible UI text.
    /// Spacing around the removed tag is preserved so adjacent words do not merge.
    /// </summary>
    public static string SanitizeForDisplay(string? message)
    {
        // Null and empty input both give an empty string.
        return string.IsNullOrEmpty(message)
            ? string.Empty
            : ImgTagRegex().Replace(message, string.Empty);
    }

    /// <summary>
    /// Matches opening and closing img tags, case-insensitively, with anything up to the first "]".
    /// Only the tag is removed, so surrounding spaces stay.
    /// </summary>
    [GeneratedRegex(@"\[/?img[^\]]*\]", RegexOptions.IgnoreCase)]
    private static partial Regex ImgTagRegex();
}

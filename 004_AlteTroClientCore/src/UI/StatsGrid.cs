namespace AlteTro.Client.Core.UI;

/// <summary>
/// The width shares the stat panel draws its page with.
/// </summary>
public static class StatsGrid
{
    /// <summary>
    /// The column count the shares of every full-width grid add up to.
    /// </summary>
    public const int Columns = 24;

    /// <summary>
    /// The column count the compact shares add up to.
    /// </summary>
    public const int CompactColumns = 30;

    /// <summary>
    /// Each full-width array must sum to Columns (24). Compact must sum to CompactColumns (30).
    /// </summary>
    public static readonly int[] Vitality = { 4, 7, 7, 6 };

    public static readonly int[] Combat = { 4, 4, 4, 4, 8 };

    public static readonly int[] Experience = { 7, 7, 5, 5 };

    public static readonly int[] Compact = { 8, 8, 4, 10 };
}

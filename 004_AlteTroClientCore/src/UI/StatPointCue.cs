namespace AlteTro.Client.Core.UI;

/// <summary>
/// Whether the tab panel should advertise banked stat points, on which tab, and what that
/// tab's tooltip says.
/// </summary>
public static class StatPointCue
{
    /// <summary>"No tab is worth naming."</summary>
    public const int NoTab = -1;

    /// <summary>
    /// The tab the panel should name in its hint tooltip: the active tab while collapsed,
    /// otherwise the stats tab. <see cref="NoTab"/> when no points are unspent.
    /// </summary>
    public static int CuedTab(uint unspentPoints, bool collapsed, int activeTab, int statsTab)
    {
        // No unspent points means no tab is cued, whatever the panel state.
        if (unspentPoints == 0u) return NoTab;
        return collapsed ? activeTab : statsTab;
    }

    /// <summary>
    /// What a tab's tooltip says, with the unspent point count added when the tab is the one
    /// advertising it.
    /// </summary>
    public static string TabTooltip(string label, string hotkey, uint unspentPoints, bool cued)
    {
        string header = $"{label} ({hotkey})";
        // Only the cued tab with points gets the extra line. For example 1 gives "1 point to add"
        // and 3 gives "3 points to add".
        if (!cued || unspentPoints == 0u) return header;

        string noun = unspentPoints == 1u ? "point" : "points";
        return $"{header}\n{unspentPoints} {noun} to add";
    }
}

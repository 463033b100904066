namespace AlteTro.Client.Core.UI;

/// <summary>
/// Folds the player's server-granted ability roster into the sorted rows the
/// ability-hotbar library dialog renders. Ids of zero are skipped. Plain and
/// headless, so it tests without an ImGui context.
/// </summary>
public static class AbilityLibraryRows
{
    /// <summary>
    /// <paramref name="abilities"/> is the live catalog (id → slot incl. server
    /// sprite, <see cref="AbilitySlot.Locked"/> and stand-in tether); <paramref
    /// name="isPlaced"/> says whether a granted id already sits on the hotbar.
    /// </summary>
    public static IReadOnlyList<AbilityLibraryRow> Build(
        IReadOnlyDictionary<uint, AbilitySlot> abilities,
        Func<uint, bool> isPlaced)
    {
        // Ordering is case-insensitive by name, with the id as tie-break, so two abilities that
        // share a name keep a stable order between builds. isPlaced runs once per row, because
        // ToList materializes the query right away.
        return abilities.Values
            .Where(a => a.AbilityId != 0)
            .OrderBy(a => a.Name, StringComparer.OrdinalIgnoreCase)
            .ThenBy(a => a.AbilityId)
            .Select(a => new AbilityLibraryRow(
                a.AbilityId, a.Name, a.Sprite, isPlaced(a.AbilityId), a.Locked, a.StandInFor))
            .ToList();
    }
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>Pure class-chip counting and filtering.</summary>
public static class WorldListCounts
{
    /// <summary>
    /// How many characters in the online list are walking this path, counted from the list.
    /// </summary>
    public static int CountForClass(IReadOnlyList<OnlinePlayer> players, CharacterClass cls)
    {
        int n = 0;
        foreach (OnlinePlayer p in players)
        {
            // Counts the given list only, so the chip always agrees with the rows that list
            // contains.
            if (p.Class == cls) n++;
        }
        return n;
    }

    /// <summary>
    /// <c>Mystic 4</c>: the button's label followed by a space and its own count.
    /// </summary>
    public static string ChipLabel(string baseLabel, CharacterClass cls, IReadOnlyList<OnlinePlayer> players)
    {
        return $"{baseLabel} {CountForClass(players, cls)}";
    }

    /// <summary>
    /// What remains once a class filter has been applied. An empty
    /// <paramref name="paths"/> shows everyone.
    /// </summary>
    public static List<OnlinePlayer> Filter(IReadOnlyList<OnlinePlayer> players, IReadOnlyCollection<CharacterClass> paths)
    {
        var rows = new List<OnlinePlayer>(players.Count);
        foreach (OnlinePlayer p in players)
        {
            // An empty filter keeps every player. Otherwise membership is tested per row, and the
            // original order is kept.
            if (paths.Count == 0 || paths.Contains(p.Class)) rows.Add(p);
        }
        return rows;
    }
}

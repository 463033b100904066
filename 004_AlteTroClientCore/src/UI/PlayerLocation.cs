namespace AlteTro.Client.Core.UI;

/// <summary>
/// User-facing strings for the character sheet's three location facts. Pure, so this
/// assembly's tests cover the formatting without loading the engine.
/// </summary>
public static class PlayerLocation
{
    /// <summary>The map name when there is one; otherwise the id, or a dash for no map.</summary>
    public static string Area(string mapName, uint mapId) =>
        !string.IsNullOrWhiteSpace(mapName) ? mapName.Trim() : mapId == 0 ? "—" : $"Map {mapId}";

    /// <summary>A plain coordinate read-out.</summary>
    ///
    /// <remarks>
    /// No "tile" in the wording: the engine's grid unit is not one a player plans around.
    /// </remarks>
    public static string Tile(int x, int y) => $"{x}, {y}";

    /// <summary>
    /// The name the server echoed for this very character, never the login name: on a
    /// divergent login those are different strings, and this column is how the player finds
    /// out which was which.
    /// </summary>
    public static string Name(string characterName) =>
        !string.IsNullOrWhiteSpace(characterName) ? characterName.Trim() : "—";
}

/*
 * Lists the nodes shown on the world map picker. Each node carries a destination area, a name and
 * screen coordinates.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary><c>WorldMap</c> / <c>WorldMapUpdate</c> node list.</summary>
public sealed class WorldMapSnapshot
{
    [JsonPropertyName("nodes")] public List<WorldMapNodeSnapshot> Nodes { get; set; } = new();

    /// <summary>
    /// Builds a new list of cloned nodes, so adding or removing nodes on the copy leaves the
    /// original list untouched.
    /// </summary>
    public WorldMapSnapshot Clone() =>
        new()
        {
            Nodes = Nodes.Select(n => n.Clone()).ToList(),
        };
}

/// <summary>One node on the world map picker.</summary>
public sealed class WorldMapNodeSnapshot
{
    [JsonPropertyName("destinationAreaId")] public required uint DestinationAreaId { get; init; }
    [JsonPropertyName("name")] public required string Name { get; init; }
    [JsonPropertyName("screenX")] public required int ScreenX { get; init; }
    [JsonPropertyName("screenY")] public required int ScreenY { get; init; }

    /// <summary>
    /// A shallow copy is enough because all four properties are immutable.
    /// </summary>
    public WorldMapNodeSnapshot Clone() => (WorldMapNodeSnapshot)MemberwiseClone();
}

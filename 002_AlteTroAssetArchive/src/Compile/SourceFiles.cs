/*
 * Declares the System.Text.Json shapes that the map, lighting and dye compilers deserialize into.
 * A map file holds a version, its width and height, and a list of tiles. A lighting sidecar holds
 * torches at tile coordinates and walls given as segments between two points. A dye entry pairs an
 * id with rows of integer colours. Members marked required must be present in the JSON. Every
 * other member falls back to its C# default when its key is absent: 0, false, null, or an empty
 * list for Torches and Walls.
 */
using System.Text.Json.Serialization;

namespace AlteTro.AssetArchive.Compile;

// JSON shapes of the authored map (.tem), map-lighting sidecar (.meta.json) and dye entry files.
// Keys are camelCase; a missing required key or an unknown key fails the file rather than compiling it empty.

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class TemFile
{
    /// <summary>
    /// Only read here; whether a given version is accepted is not checked in these types.
    /// </summary>
    [JsonPropertyName("version")] public required int Version { get; init; }
    [JsonPropertyName("dimensions")] public required TemDimensions Dimensions { get; init; }
    [JsonPropertyName("tiles")] public required List<TemTile> Tiles { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class TemDimensions
{
    [JsonPropertyName("width")] public required int Width { get; init; }
    [JsonPropertyName("height")] public required int Height { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class TemTile
{
    /// <summary>
    /// No tile member is required, so an empty object {} reads as background 0, both foregrounds 0,
    /// not a wall, not transparent.
    /// </summary>
    [JsonPropertyName("background")] public int Background { get; init; }
    [JsonPropertyName("leftForeground")] public int LeftForeground { get; init; }
    [JsonPropertyName("rightForeground")] public int RightForeground { get; init; }
    [JsonPropertyName("wall")] public bool Wall { get; init; }
    [JsonPropertyName("transparent")] public bool Transparent { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class MapMetaFile
{
    /// <summary>
    /// Defaulting to an empty list lets a sidecar omit torches or walls entirely and still
    /// deserialize.
    /// </summary>
    [JsonPropertyName("torches")] public List<MapMetaTorch> Torches { get; init; } = [];
    [JsonPropertyName("walls")] public List<MapMetaWall> Walls { get; init; } = [];
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class MapMetaTorch
{
    [JsonPropertyName("x")] public required int X { get; init; }
    [JsonPropertyName("y")] public required int Y { get; init; }
    /// <summary>
    /// Radius and intensity read as 0 and Color as null when omitted; nothing here checks ranges.
    /// </summary>
    [JsonPropertyName("radiusTiles")] public float RadiusTiles { get; init; }
    [JsonPropertyName("color")] public string? Color { get; init; }
    [JsonPropertyName("intensity")] public float Intensity { get; init; }
    [JsonPropertyName("flicker")] public bool Flicker { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class MapMetaWall
{
    [JsonPropertyName("a")] public required MapMetaPoint A { get; init; }
    [JsonPropertyName("b")] public required MapMetaPoint B { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class MapMetaPoint
{
    [JsonPropertyName("x")] public required int X { get; init; }
    [JsonPropertyName("y")] public required int Y { get; init; }
}

[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
internal sealed class DyeEntryFile
{
    [JsonPropertyName("id")] public required int Id { get; init; }
    /// <summary>
    /// The inner arrays' lengths are not constrained by this type.
    /// </summary>
    [JsonPropertyName("colors")] public required List<int[]> Colors { get; init; }
}

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// One lamp: a fixed point light placed on a tile, with a radius in tiles, an RGB colour,
/// an intensity and an optional flicker. Equality is by value — the reader builds fresh records
/// on every load, and <see cref="Map"/>'s equality has to hold element-for-element rather than
/// by sharing array references.
/// </summary>
public readonly record struct MapLight(
    ushort TileX,
    ushort TileY,
    float RadiusTiles,
    byte ColorR,
    byte ColorG,
    byte ColorB,
    float Intensity,
    bool Flicker);

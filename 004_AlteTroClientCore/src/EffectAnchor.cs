namespace AlteTro.Client.Core;

/// <summary>
/// Anchor target for a particle spawn. An effect either rides
/// a server entity (the player or a monster) or stays pinned to
/// a tile.
/// </summary>
/// <param name="EntitySerial">
/// Server entity serial, or 0 to indicate "tile-anchored."
/// </param>
/// <param name="TileX">
/// Tile X when <paramref name="EntitySerial"/> is 0; ignored
/// otherwise. Must be supplied together with <paramref name="TileY"/>.
/// </param>
/// <param name="TileY">
/// Tile Y when <paramref name="EntitySerial"/> is 0; ignored
/// otherwise.
/// </param>
public readonly record struct EffectAnchor(
    uint EntitySerial,
    int? TileX,
    int? TileY)
{
    /// <summary>True when the effect tracks a server entity (any non-zero serial).</summary>
    public bool IsEntityAnchored => EntitySerial != 0;

    /// <summary>True when the effect is pinned to a tile.</summary>
    public bool IsTileAnchored => EntitySerial == 0 && TileX is not null && TileY is not null;

    /// <summary>Construct an entity-anchored effect. Throws on serial 0.</summary>
    public static EffectAnchor OnEntity(uint serial) =>
        serial == 0
            ? throw new ArgumentOutOfRangeException(nameof(serial), "EffectAnchor.OnEntity requires a non-zero serial; serial 0 is the tile-anchored sentinel.")
            : new EffectAnchor(serial, TileX: null, TileY: null);

    /// <summary>Construct a tile-anchored effect at the given (x, y).</summary>
    public static EffectAnchor OnTile(int x, int y) => new(0, x, y);
}

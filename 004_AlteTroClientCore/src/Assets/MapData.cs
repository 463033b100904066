/*
 * Immutable map grid record with background and two foreground tile-id layers, plus per-tile wall
 * and transparency flags.
 */
namespace AlteTro.Client.Core.Assets;

public sealed record MapData(
    int Width,
    int Height,
    ushort[] BackgroundTileIds,
    ushort[] LeftForegroundTileIds,
    ushort[] RightForegroundTileIds,
    bool[] WallTiles,
    bool[] TransparentTiles
)
{
    /// <summary>
    /// Lights and Walls default to empty arrays when an initializer does not set them.
    /// </summary>
    public IReadOnlyList<MapLightSource> Lights { get; init; } = Array.Empty<MapLightSource>();
    public IReadOnlyList<MapWallSegment> Walls { get; init; } = Array.Empty<MapWallSegment>();
}

using AlteTro.Networking;

namespace AlteTro.Client.Core.Assets;

/// <summary>
/// Wall visibility blocker: straight line on map tile grid (tile indices).
/// </summary>
public sealed record MapWallSegment(int Ax, int Ay, int Bx, int By);

/// <summary>
/// Point-light source in tile space.
/// </summary>
public sealed record MapLightSource(
    int TileX,
    int TileY,
    float RadiusTiles,
    byte ColorR,
    byte ColorG,
    byte ColorB,
    float Intensity,
    bool Flicker);

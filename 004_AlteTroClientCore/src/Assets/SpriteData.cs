/*
 * Immutable sprite image record: size, RGBA pixel bytes and an anchor point.
 */
namespace AlteTro.Client.Core.Assets;

public sealed record SpriteData(
    int Width,
    int Height,
    byte[] RgbaPixels,
    int AnchorX,
    int AnchorY
);

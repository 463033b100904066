/*
 * Selects which tile set, background or foreground, a tile id belongs to.
 */
namespace AlteTro.Client.Core.Assets;

public enum TileLayer
{
    Background,
    Foreground,
}

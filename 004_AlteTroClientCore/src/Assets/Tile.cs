namespace AlteTro.Client.Core.Assets;

/// <summary>
/// One decoded tile, ready for the renderer.
/// </summary>
/// <param name="Width">Pixel width.</param>
/// <param name="Height">Pixel height.</param>
/// <param name="RgbaPixels">RGBA pixel bytes.</param>
/// <param name="ScreenBlend">When true, the tile is drawn with screen blending.</param>
public sealed record Tile(int Width, int Height, byte[] RgbaPixels, bool ScreenBlend = false);

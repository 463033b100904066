/*
 * Decodes PNG files for the compilers by passing the path to the working format's frame or mask
 * loader, then returning the loaded width, height and pixel bytes as a tuple.
 */
using AlteTro.Assets.WorkingFormat;

namespace AlteTro.AssetArchive.Compile;

/// <summary>PNG decoding for the compilers, through the working format's own loaders.</summary>
internal static class PngLoader
{
    public static (int Width, int Height, byte[] Rgba) LoadRgba(string path)
    {
        var image = SpritePieceIO.LoadFrameImage(path);
        return (image.Width, image.Height, image.RgbaPixels);
    }

    /// <summary>
    /// The Gray bytes are the mask image's Slots array, handed back unchanged.
    /// </summary>
    public static (int Width, int Height, byte[] Gray) LoadGray(string path)
    {
        var image = SpritePieceIO.LoadMaskImage(path);
        return (image.Width, image.Height, image.Slots);
    }
}

using System.Text.RegularExpressions;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat.Validation;

namespace AlteTro.AssetArchive.Compile;

// Adds item icon sprites as per-ID archive entries: source subdir 'items/<itemId>.png'. Dye masks
// are optional SIBLING files: source subdir 'items/masks/<itemId>.png' is 8-bit grayscale
// (0=uncolorable, 1..64=dye ramp slot) and must have the same footprint as the sprite.
// Every sprite is anchored at floor(W/2), floor(H/2): the EQPIC TDF frame is 0×0, so the archive
// entry IS the frame and image-center is the client's HandleEQPIC rule.
public static class ItemSpriteCompiler
{
    private const string MasksDirName = "masks";
    private static readonly Regex ItemFileRegex = new(@"^(\d{4,})\.png$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    internal static int? ParseItemId(string fileName)
    {
        var match = ItemFileRegex.Match(fileName);
        return match.Success ? int.Parse(match.Groups[1].Value) : null;
    }

    public static int AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var itemsDir = Path.Combine(sourceDir, "items");
        if (!Directory.Exists(itemsDir))
        {
            return 0;
        }

        var maskDir = Path.Combine(itemsDir, MasksDirName);
        int added = 0;
        // The file list is materialized before parallel processing; the masks subdirectory is not
        // searched because EnumerateFiles is top-level only.
        ParallelHelpers.ForEachUnwrapped(Directory.EnumerateFiles(itemsDir, "*.png").ToArray(), path =>
        {
            var id = ParseItemId(Path.GetFileName(path));
            if (id is null)
            {
                return;
            }

            // Zero-padded id 0, such as "0000.png", matches the pattern but is rejected.
            if (id < 1)
            {
                throw new InvalidDataException($"{path}: item sprite ids are 1-based.");
            }

            var (width, height, rgba) = PngLoader.LoadRgba(path);
            byte[]? mask = null;
            // The mask is found by the identical file name under masks/, so a mask must keep the
            // sprite's exact name.
            var maskPath = Path.Combine(maskDir, Path.GetFileName(path));
            if (File.Exists(maskPath))
            {
                var (maskWidth, maskHeight, gray) = PngLoader.LoadGray(maskPath);
                if (maskWidth != width || maskHeight != height)
                {
                    throw new InvalidDataException($"{maskPath}: dye mask is {maskWidth}x{maskHeight} but sprite {path} is {width}x{height}.");
                }

                if (gray.Any(v => v > SpritePieceValidator.MaxDyeSlot))
                {
                    throw new InvalidDataException($"{maskPath}: dye mask values must be 0..{SpritePieceValidator.MaxDyeSlot} (ramp slots).");
                }

                mask = gray;
            }

            // Anchor uses integer division; a 31x20 sprite anchors at (15, 10).
            writer.AddItemSprite((uint)id.Value, new DyeableAnchoredSprite(width, height, width / 2, height / 2, rgba, mask));
            Interlocked.Increment(ref added);
        });
        return added;
    }
}

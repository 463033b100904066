/*
 * Packs a sprite piece's loose per-frame RGBA images into one atlas, and its optional
 * one-byte-per-pixel masks into a second atlas of the same size, and cuts them back out again.
 * Pack stacks each non-empty frame vertically at x 0, in manifest order, and writes each frame's
 * AtlasY and Masked flag into the manifest it returns. Slice reads those fields to find each
 * frame's window. Blit and Cut use the same row-offset formula, so a packed frame slices back to
 * identical bytes. For example, frames of 16×8, empty and 10×4 get AtlasY 0, null and 8, and a
 * 16×12 atlas of 768 RGBA bytes.
 */
namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Operations on the atlas packing a <see cref="SpritePiece"/>.
/// </summary>
public static class SpritePieceAtlas {
    private const int FrameBytesPerPixel = 4;
    private const int MaskBytesPerPixel = 1;

    /// <summary>
    /// Packs a loose piece into its v2 form: every non-empty frame
    /// image is blitted at a `y`-stacked position and recorded in the
    /// manifest's frames. FRAME ORDER NEVER CHANGES.
    /// </summary>
    public static Packed Pack(SpritePiece piece) {
        var manifest = piece.Manifest;
        var frames = new List<SpriteFrame>(manifest.Frames.Count);
        int atlasWidth = 0, atlasHeight = 0;
        bool anyMask = false;
        foreach (var frame in manifest.Frames) {
            if (frame.IsEmpty) {
                // Empty frames get no region. A null AtlasY is what later loops and the serializer
                // use to skip them, and Masked is cleared so no mask is looked up.
                frames.Add(frame with { AtlasX = 0, AtlasY = null, Masked = false });
                continue;
            }
            // A non-empty frame must have an image of exactly the declared size, or the row copies
            // in Blit would read the wrong number of bytes.
            if (!piece.Frames.TryGetValue(frame.Index, out var image))
                throw new InvalidDataException(
                    $"frame {frame.Index} is non-empty ({frame.Width}×{frame.Height}) but has no image.");
            if (image.Width != frame.Width || image.Height != frame.Height)
                throw new InvalidDataException(
                    $"frame {frame.Index} image is {image.Width}×{image.Height} but the manifest declares {frame.Width}×{frame.Height}.");
            // Masks are optional per frame. A missing entry just leaves that frame unmasked.
            bool masked = piece.Masks.TryGetValue(frame.Index, out var mask);
            if (masked && (mask!.Width != frame.Width || mask.Height != frame.Height))
                throw new InvalidDataException(
                    $"frame {frame.Index} mask is {mask.Width}×{mask.Height} but the manifest declares {frame.Width}×{frame.Height}.");
            anyMask |= masked;
            // AtlasY is the running height before this frame is added, so frames stack top to
            // bottom with no gaps. The width is the widest frame, and narrower frames leave unused
            // bytes on their right.
            frames.Add(frame with { AtlasX = 0, AtlasY = atlasHeight, Masked = masked });
            atlasWidth = Math.Max(atlasWidth, frame.Width);
            atlasHeight += frame.Height;
        }

        // Returning here avoids allocating a zero-length atlas. The manifest still gets the
        // current version and the rewritten frames, with Atlas cleared.
        if (atlasHeight == 0)   // every frame empty: nothing to pack
            return new Packed(manifest with { Version = SpritePieceManifest.CurrentVersion, Atlas = null, Frames = frames },
                              null, null);

        var atlas = new byte[atlasWidth * atlasHeight * FrameBytesPerPixel];
        // The mask atlas exists only if at least one frame is masked. Regions of unmasked frames
        // stay zero.
        var maskBytes = anyMask ? new byte[atlasWidth * atlasHeight * MaskBytesPerPixel] : null;
        foreach (var packed in frames) {
            // Frames without an AtlasY are the empty ones skipped above.
            if (packed.AtlasY is not { } y)
                continue;
            // This indexer cannot miss, because the first loop already threw for any non-empty
            // frame without an image.
            var image = piece.Frames[packed.Index];
            Blit(image.RgbaPixels, packed.Width, packed.Height,
                 atlas, atlasWidth, packed.AtlasX, y, FrameBytesPerPixel);
            if (maskBytes is not null && piece.Masks.TryGetValue(packed.Index, out var m))
                Blit(m.Slots, packed.Width, packed.Height,
                     maskBytes, atlasWidth, packed.AtlasX, y, MaskBytesPerPixel);
        }
        return new Packed(
            manifest with { Version = SpritePieceManifest.CurrentVersion, Atlas = new AtlasSize(atlasWidth, atlasHeight), Frames = frames },
            new FrameImage(atlasWidth, atlasHeight, atlas),
            maskBytes is null ? null : new MaskImage(atlasWidth, atlasHeight, maskBytes));
    }

    /// <summary>
    /// Cuts each frame's window out of the atlas(es) back into one
    /// image per frame. Image pieces are keyed by frame index; the
    /// mask, when present, by frame index too.
    /// </summary>
    public static (Dictionary<int, FrameImage> Frames, Dictionary<int, MaskImage> Masks) Slice(
        SpritePieceManifest manifest, FrameImage? frameAtlas, MaskImage? maskAtlas) {
        var frames = new Dictionary<int, FrameImage>();
        var masks = new Dictionary<int, MaskImage>();
        foreach (var frame in manifest.Frames) {
            if (frame.IsEmpty)
                continue;
            // Unlike Pack, this path trusts the manifest. A non-empty frame must name its atlasY,
            // and its region is bounds-checked in Cut.
            int atlasY = frame.AtlasY ?? throw new InvalidDataException(
                        $"frame {frame.Index} is non-empty ({frame.Width}×{frame.Height}) but declares no atlasY.");
            if (frameAtlas is null)
                throw new InvalidDataException(
                    $"frame {frame.Index} claims atlas region ({frame.AtlasX},{atlasY}) but the piece has no frame atlas.");
            frames[frame.Index] = new FrameImage(frame.Width, frame.Height,
                Cut(frameAtlas.RgbaPixels, frameAtlas.Width, frameAtlas.Height, frame, atlasY, FrameBytesPerPixel));
            // A mask is cut only when the frame is flagged Masked. A mask atlas on its own does
            // not make a frame masked.
            if (frame.Masked) {
                if (maskAtlas is null)
                    throw new InvalidDataException($"frame {frame.Index} is masked but the piece has no mask atlas.");
                masks[frame.Index] = new MaskImage(frame.Width, frame.Height,
                    Cut(maskAtlas.Slots, maskAtlas.Width, maskAtlas.Height, frame, atlasY, MaskBytesPerPixel));
            }
        }
        return (frames, masks);
    }

    private static byte[] Cut(byte[] source, int sourceWidth, int sourceHeight, SpriteFrame frame, int atlasY, int bytesPerPixel) {
        // The sums are widened to long so that a huge AtlasX or width cannot overflow int and slip
        // past the bounds check.
        if (frame.AtlasX < 0 || atlasY < 0 || (long)frame.AtlasX + frame.Width > sourceWidth || (long)atlasY + frame.Height > sourceHeight)
            throw new InvalidDataException(
                $"frame {frame.Index} region ({frame.AtlasX},{atlasY} {frame.Width}×{frame.Height}) " +
                $"falls outside the {sourceWidth}×{sourceHeight} atlas.");
        var cut = new byte[frame.Width * frame.Height * bytesPerPixel];
        int rowBytes = frame.Width * bytesPerPixel;
        for (int row = 0; row < frame.Height; row++) {
            // Each row is copied separately because the frame is narrower than the atlas. For a
            // frame at (0,8) in a 16-wide RGBA atlas, row 0 starts at (8*16+0)*4 = 512.
            var sourceOffset = ((atlasY + row) * sourceWidth + frame.AtlasX) * bytesPerPixel;
            Array.Copy(source, sourceOffset, cut, row * rowBytes, rowBytes);
        }
        return cut;
    }

    /// <summary>
    /// Blit does no bounds check of its own. It relies on Pack sizing the atlas to the widest frame
    /// and the total height.
    /// </summary>
    private static void Blit(byte[] source, int width, int height,
                             byte[] destination, int destinationWidth, int x, int y, int bytesPerPixel) {
        int rowBytes = width * bytesPerPixel;
        for (int row = 0; row < height; row++) {
            var destinationOffset = ((y + row) * destinationWidth + x) * bytesPerPixel;
            Array.Copy(source, row * rowBytes, destination, destinationOffset, rowBytes);
        }
    }

    /// <summary>
    /// A piece in its v2 on-disk form: the manifest plus atlas image(s).
    /// <see cref="Pack"/>/<see cref="Slice"/> move between this and
    /// <see cref="SpritePiece"/>.
    /// </summary>
    public sealed record Packed(SpritePieceManifest Manifest,
                                FrameImage? Frames, MaskImage? Masks);
}

using AlteTro.Assets.WorkingFormat;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>A frame's silhouette in its piece canvas; Right and Bottom are exclusive.</summary>
internal sealed record FrameBounds(int Left, int Top, int Right, int Bottom);

/// <summary>
/// Loads sprite pieces for the sprite compilers and composites one frame onto the fixed
/// <see cref="CompilerPixelOps.CanvasWidth"/>-wide client canvas anchored at
/// (<see cref="CompilerPixelOps.CanvasAnchorX"/>, <see cref="CompilerPixelOps.CanvasAnchorY"/>).
/// </summary>
internal static class SpritePieceLoader
{
    internal sealed record FrameData(FrameBounds Bounds, FrameImage? Image, MaskImage? Mask);

    internal sealed class PieceData
    {
        public required string Dir { get; init; }
        public required SpritePieceManifest Manifest { get; init; }
        /// <summary>One entry per manifest frame, at the frame's index.</summary>
        public required IReadOnlyList<FrameData> Frames { get; init; }
    }

    internal readonly record struct CompositeResult(byte[] Rgba, byte[]? Mask, int Width, int Height, int AnchorX, int AnchorY);

    /// <summary>Null when the directory holds no piece.</summary>
    public static PieceData? LoadPiece(string dir) =>
        File.Exists(Path.Combine(dir, SpritePieceIO.ManifestFileName)) ? FromLoaded(SpritePieceIO.Load(dir), dir) : null;

    public static PieceData FromLoaded(SpritePiece piece, string dir) => new()
    {
        Dir = dir,
        Manifest = piece.Manifest,
        Frames = piece.Manifest.Frames
            .Select(f => new FrameData(
                new FrameBounds(f.X, f.Y, f.X + f.Width, f.Y + f.Height),
                piece.Frames.GetValueOrDefault(f.Index),
                piece.Masks.GetValueOrDefault(f.Index)))
            .ToArray(),
    };

    /// <summary>
    /// The non-empty clip for a facing: its own direction first, else the opposite side-on clip
    /// mirrored (east from west and back), else a clip with no direction.
    /// </summary>
    public static ResolvedClip? ResolveClip(SpritePieceManifest manifest, string clipName, Direction direction)
    {
        ClipDirection? want = direction switch
        {
            Direction.North => ClipDirection.Up,
            Direction.East => ClipDirection.Right,
            Direction.South => ClipDirection.Down,
            Direction.West => ClipDirection.Left,
            _ => null,
        };
        SpriteClip? Find(ClipDirection? d) =>
            manifest.Clips.FirstOrDefault(c => c.Name == clipName && c.Direction == d && c.Frames.Count > 0);

        if (want is not null && Find(want) is { } own) return new ResolvedClip(own, false);
        ClipDirection? opposite = want switch
        {
            ClipDirection.Right => ClipDirection.Left,
            ClipDirection.Left => ClipDirection.Right,
            _ => null,
        };
        if (opposite is not null && Find(opposite) is { } mirrored) return new ResolvedClip(mirrored, true);
        return Find(null) is { } any ? new ResolvedClip(any, false) : null;
    }

    /// <summary>False for an empty frame or a silhouette wider than the client canvas.</summary>
    public static bool FrameIsRenderable(FrameBounds b) =>
        b.Right > b.Left && b.Bottom > b.Top && b.Left >= 0 && b.Top >= 0
        && b.Right - b.Left <= CompilerPixelOps.CanvasWidth;

    /// <summary>
    /// Places frame <paramref name="frameIndex"/> on the client canvas at its own rows. Horizontally,
    /// <see cref="HorizontalShiftMode.None"/> and <see cref="HorizontalShiftMode.HandHeld"/> keep the
    /// authored column, <see cref="HorizontalShiftMode.LayerPadded"/> removes the baked-in layer padding,
    /// and every other mode moves the frame so the centre of <paramref name="anchor"/> lands on the
    /// canvas anchor column. The canvas is at least <see cref="CompilerPixelOps.CanvasHeight"/> rows tall.
    /// </summary>
    public static CompositeResult Composite(PieceData piece, int frameIndex, HorizontalShiftMode mode, FrameBounds anchor)
    {
        var frame = piece.Frames[frameIndex];
        var b = frame.Bounds;
        int dx = mode switch
        {
            HorizontalShiftMode.None or HorizontalShiftMode.HandHeld => 0,
            HorizontalShiftMode.LayerPadded => -CompilerPixelOps.LayerOffsetPadding,
            _ => CompilerPixelOps.CanvasAnchorX - (anchor.Left + anchor.Right) / 2,
        };
        const int w = CompilerPixelOps.CanvasWidth;
        int h = Math.Max(CompilerPixelOps.CanvasHeight, b.Bottom);
        var rgba = new byte[w * h * 4];
        if (frame.Image is { } image)
            CompilerPixelOps.BlitFromSheet(image.RgbaPixels, image.Width, 0, 0, image.Width, image.Height,
                rgba, w, h, b.Left + dx, b.Top);
        byte[]? mask = null;
        if (frame.Mask is { } m)
        {
            mask = new byte[w * h];
            CompilerPixelOps.BlitFromSheetBpp1(m.Slots, m.Width, 0, 0, m.Width, m.Height, mask, w, h, b.Left + dx, b.Top);
        }
        return new CompositeResult(rgba, mask, w, h, CompilerPixelOps.CanvasAnchorX, CompilerPixelOps.CanvasAnchorY);
    }
}

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// A sprite piece in memory: its manifest plus one image (and optionally one dye mask) per
/// non-empty frame, keyed by frame index.
/// </summary>
public sealed class SpritePiece
{
    public required SpritePieceManifest Manifest { get; init; }

    public required IReadOnlyDictionary<int, FrameImage> Frames { get; init; }

    public required IReadOnlyDictionary<int, MaskImage> Masks { get; init; }
}

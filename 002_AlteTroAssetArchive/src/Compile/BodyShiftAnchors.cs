namespace AlteTro.AssetArchive.Compile;

using AlteTro.AssetArchive.Format;
using AlteTro.Assets.WorkingFormat;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

/// <summary>
/// The compile-side body anchors: the body piece's raw per-(sex, axis) pixel anchor bounds,
/// taken from the first frame of the piece's <c>idle</c> clip for the up and the side-on facing,
/// loaded through the same <see cref="SpritePieceLoader"/> the pack writer uses, so the anchors
/// are the piece's own bounds by construction.
/// </summary>
internal static class BodyShiftAnchors
{
    /// <summary>True for layers whose shift follows the body (any shift mode other than none).</summary>
    internal static bool IsBodyAnchored(EquipmentLayer layer) =>
        EquipmentLayerSchema.ShiftModeFor(layer) is not HorizontalShiftMode.None;

    /// <summary>Per-(sex, axis) RAW pixel anchor bounds of the body piece's idle clips.</summary>
    internal readonly record struct BodyAnchor(FrameBounds Up, FrameBounds Right);

    /// <summary>Both sexes' body anchors (null for a sex whose piece or idle clips are missing).</summary>
    internal readonly record struct BySex(BodyAnchor? Male, BodyAnchor? Female)
    {
        /// <summary>
        /// Any sex value other than Female, including an unlisted one, falls back to the male
        /// anchor.
        /// </summary>
        public BodyAnchor? For(Sex sex) => sex == Sex.Female ? Female : Male;
    }

    /// <summary>The GROUP anchor for <paramref name="facing"/>: the side-on (right) face for
    /// Left/Right facings, the up face otherwise.</summary>
    internal static FrameBounds GroupAnchor(BodyAnchor a, Direction facing) =>
        facing is Direction.West or Direction.East ? a.Right : a.Up;

    /// <summary>
    /// The anchor a layer's frame keeps: the axis-selected group anchor, returned as is for any
    /// horizontal-shift mode; with no shift mode the anchor is widened by the 27 px horizontal padding.
    /// </summary>
    internal static FrameBounds AnchorFor(BodyAnchor a, Direction facing, HorizontalShiftMode shiftMode)
    {
        // Left and Right share the side-on bounds, so a left-facing layer is anchored on the
        // right-facing frame.
        FrameBounds group = GroupAnchor(a, facing);
        if (shiftMode is not HorizontalShiftMode.None) return group;
        // The same 27 px as LayerOffsetPadding; both sides move right together, so the width stays
        // the same. A Left of 10 and a Right of 40 become 37 and 67.
        int padding = CompilerPixelOps.LayerOffsetPadding;
        return group with { Left = group.Left + padding, Right = group.Right + padding };
    }

    /// <summary>
    /// Loads both sexes' body pieces and resolves each one's idle up and side-on frames, whose raw
    /// bounds are the anchor base (<see cref="AnchorFor"/>).
    /// </summary>
    internal static BySex Load(string sourceDir)
    {
        static BodyAnchor? LoadSex(string d, Sex sex)
        {
            // Only the piece with variant 1 for each sex is read; a missing piece yields null for
            // that sex and not an exception.
            SpritePieceLoader.PieceData? piece = SpritePieceLoader.LoadPiece(BodyPieces.PieceDir(d, sex, 1u));
            if (piece is null) return null;
            ResolvedClip? up = SpritePieceLoader.ResolveClip(piece.Manifest, "idle", Direction.North);
            ResolvedClip? right = SpritePieceLoader.ResolveClip(piece.Manifest, "idle", Direction.East);
            // Both facings are needed; an anchor with only one face would leave GroupAnchor
            // without bounds for the other axis.
            if (up is null || right is null) return null;
            // Only the first idle frame counts. An idle clip with no frames throws here instead of
            // returning null.
            return new BodyAnchor(piece.Frames[up.Clip.Frames[0]].Bounds, piece.Frames[right.Clip.Frames[0]].Bounds);
        }
        // Each sex loads on its own, so one missing body leaves the other sex's anchor usable.
        return new BySex(LoadSex(sourceDir, Sex.Male), LoadSex(sourceDir, Sex.Female));
    }
}

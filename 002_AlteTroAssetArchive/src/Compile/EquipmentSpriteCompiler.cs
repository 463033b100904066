using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat;
using AlteTro.Assets.WorkingFormat.Validation;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles a sprite piece's <c>idle</c> frame (phase 0) and <c>walk</c> frames (phases 1..4) into the
/// per-piece body-independent pose, one silhouette per (direction, phase) and emission target. The per-frame
/// body-pose overlays come from <see cref="EquipmentAnimationCompiler"/>. Mirrored clips are flipped
/// horizontally before they are written, the dye mask in lockstep with the pixels.
///
/// <b>Anchoring</b>: when a body anchor is supplied, every frame of a direction shares the body's seam
/// (<see cref="BodyShiftAnchors"/>); otherwise frames anchor on their clip's bounds. Frames whose bounds are
/// not renderable are <b>skipped</b> rather than rejected.
/// </summary>
public static class EquipmentSpriteCompiler
{
    private const string Family = "equipment-sprite";

    public static (int Added, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var pieces = EquipmentPieces.Enumerate(sourceDir).ToArray();
        var violations = EquipmentPieces.GuardViolations(sourceDir, Family).ToList();

        if (pieces.Length == 0)
        {
            return (0, violations);
        }

        var bodyAnchors = BodyShiftAnchors.Load(sourceDir);

        var added = 0;

        var violationsLock = new object();

        ParallelHelpers.ForEachUnwrapped(pieces, item =>
        {
            var (layer, pieceId, pieceSex, dir) = item;
            var source = $"{layer.Layer}/{pieceId}/{pieceSex}";
            var pieceViolations = SpritePieceConformance.Structural(Family, source, dir);

            if (pieceViolations.Count > 0)
            {
                lock (violationsLock) violations.AddRange(pieceViolations);
                return; // no silent half-compiles
            }

            var piece = SpritePieceLoader.LoadPiece(dir);

            if (piece is null)
            {
                return;
            }

            var targets = EquipmentLayerDirectories.EmissionTargets(layer, pieceSex, pieceId);
            // Unlike EquipmentCompiler this does not return early on zero targets; EmitPiece
            // returns 0 for them.
            var bodyAnchor = bodyAnchors.For(pieceSex);
            var count = EmitPiece(writer, piece, layer.Layer, targets, bodyAnchor);

            Interlocked.Add(ref added, count);
        });

        return (added, violations);
    }

    /// <summary>
    /// Emits a piece's idle/walk rows under each explicit (sex, id) target — the same silhouettes, one
    /// record per lookup the client will make. Returns the number of records added (0 when no target
    /// resolves).
    /// </summary>
    internal static int EmitPiece(
        AssetArchiveWriter writer,
        SpritePieceLoader.PieceData piece,
        EquipmentLayer layer,
        IReadOnlyList<(Sex Sex, uint Id)> targets,
        BodyShiftAnchors.BodyAnchor? bodyAnchor)
    {
        // With no targets nothing is composited.
        if (targets.Count == 0)
        {
            return 0;
        }

        // Here shiftMode comes from the layer schema even when an anchor is supplied;
        // TryResolveFrame switches to aligned mode itself in that case.
        var shiftMode = EquipmentLayerSchema.ShiftModeFor(layer);
        var added = 0;

        foreach (var dir in AllDirections)
        {
            var idle = SpritePieceLoader.ResolveClip(piece.Manifest, "idle", dir);
            var walk = SpritePieceLoader.ResolveClip(piece.Manifest, "walk", dir);

            // One anchor for the whole direction when a body anchor is supplied: the body's seam;
            // otherwise each frame anchors on its clip's bounds.
            var anchorOverride = bodyAnchor.HasValue ? BodyShiftAnchors.AnchorFor(bodyAnchor.Value, dir, shiftMode) : null;

            // Five phases: 0 is idle frame 0, and 1 to 4 are walk frames 0 to 3, as for the body.
            for (var phase = 0; phase < AislingBodyCompiler.WalkPhases; phase++)
            {
                if (!TryResolveFrame(piece, idle, walk, phase, shiftMode, anchorOverride,
                        out var composite, out var flip))
                {
                    continue;
                }

                var rgba = composite.Rgba;
                var mask = composite.Mask;

                if (flip)
                {
                    // Mirrored clips are flipped horizontally; the dye mask mirrors in lockstep.
                    CompilerPixelOps.MirrorHorizontallyInPlace(rgba, composite.Width, composite.Height);
                    if (mask is not null)
                    {
                        CompilerPixelOps.MirrorHorizontallyInPlaceBpp1(mask, composite.Width, composite.Height);
                    }
                }

                var sprite = new DyeableAnchoredSprite(
                    composite.Width, composite.Height, composite.AnchorX, composite.AnchorY, rgba, mask);

                // One record per target, all sharing one sprite.
                foreach (var (sex, id) in targets)
                {
                    writer.AddEquipmentSprite(layer, id, sex, dir, phase, sprite);
                    added++;
                }
            }
        }

        return added;
    }

    /// <summary>
    /// Resolves one pose slot for a piece: the idle clip's first frame for phase 0, walk frame phase-1 for
    /// phases 1..4. A walk clip shorter than phase frames, or no resolvable frame at all,
    /// yields no art. Sets <paramref name="flip"/> for mirrored clips.
    /// </summary>
    private static bool TryResolveFrame(
        SpritePieceLoader.PieceData piece, ResolvedClip? idle, ResolvedClip? walk,
        int phase, HorizontalShiftMode shiftMode, FrameBounds? anchorOverride,
        out SpritePieceLoader.CompositeResult result, out bool flip)
    {
        result = default;
        flip = false;
        // A caller-supplied anchor forces the aligned shift mode.
        var mode = anchorOverride is not null ? HorizontalShiftMode.Aligned : shiftMode;

        int rowFrame;
        FrameBounds anchorSource;

        if (phase == 0)
        {
            if (idle is null)
            {
                return false;
            }

            // Assumes the idle clip has at least one frame.
            rowFrame = idle.Clip.Frames[0];
            anchorSource = anchorOverride ?? piece.Frames[rowFrame].Bounds;
            flip = idle.Mirrored;
        }
        else
        {
            // A walk clip of 3 frames gives phases 1 to 3 only; phase 4 is skipped.
            if (walk is null || phase - 1 >= walk.Clip.Frames.Count)
            {
                return false;
            }

            rowFrame = walk.Clip.Frames[phase - 1];
            // Walk frames anchor on the walk clip's first frame.
            anchorSource = anchorOverride ?? piece.Frames[walk.Clip.Frames[0]].Bounds;
            flip = walk.Mirrored;
        }

        if (!SpritePieceLoader.FrameIsRenderable(piece.Frames[rowFrame].Bounds))
        {
            // Not renderable: omit the row rather than emit a silhouette that overflows the canvas.
            return false;
        }

        result = SpritePieceLoader.Composite(piece, rowFrame, mode, anchorSource);
        return true;
    }

    /// <summary>
    /// The order sets the emission order per piece; west is listed as its own direction, so
    /// mirrored art comes from clip resolution.
    /// </summary>
    internal static readonly Direction[] AllDirections = { Direction.North, Direction.East, Direction.West, Direction.South };
}

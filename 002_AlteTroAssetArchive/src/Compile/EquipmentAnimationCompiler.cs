using System.Collections.Concurrent;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat;
using AlteTro.Assets.WorkingFormat.Validation;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles a sprite piece's body-pose clips into the per-frame animation overlay, one silhouette per
/// (<see cref="BodyAnimationCatalog"/> pose, direction, frame). Callers pair this with
/// <see cref="EquipmentSpriteCompiler"/> (the body-independent idle pose); see <see cref="EquipmentCompiler"/>.
///
/// Each authored clip frame is emitted at its own phase index; clips are not resampled.
///
/// <b>Anchoring</b>: a body-anchored layer shares the body's group anchor for the direction
/// (<see cref="BodyShiftAnchors"/>); every other layer anchors each frame on its own bounds.
/// </summary>
public static class EquipmentAnimationCompiler
{
    private const string Family = "equipment-animation";

    public static (int Added, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        // Returns an empty violation list when there are no pieces, without loading body anchors.
        var pieces = EquipmentPieces.Enumerate(sourceDir).ToArray();

        if (pieces.Length == 0)
        {
            return (0, new List<ConformanceViolation>());
        }

        var bodyAnchors = BodyShiftAnchors.Load(sourceDir);
        var added = 0;
        var violations = new List<ConformanceViolation>();
        // The piece loop runs in parallel, so the shared violation list is only changed under this
        // lock and the count through Interlocked.
        var violationsLock = new object();

        ParallelHelpers.ForEachUnwrapped(pieces, item =>
        {
            var (layer, pieceId, pieceSex, dir) = item;
            var pieceSource = $"{layer.Layer}/{pieceId}/{pieceSex}";
            var pieceViolations = SpritePieceConformance.Structural(Family, pieceSource, dir);

            if (pieceViolations.Count > 0)
            {
                lock (violationsLock) violations.AddRange(pieceViolations);
                return;
            }

            var piece = SpritePieceLoader.LoadPiece(dir);

            if (piece is null)
            {
                return;
            }

            var targets = EquipmentLayerDirectories.EmissionTargets(layer, pieceSex, pieceId);

            if (targets.Length == 0)
            {
                // Pieces with no emission target add nothing and are not reported.
                return; // not resolved to any (sex, id) the client queries
            }

            var count = EmitPoses(writer, piece, layer.Layer, pieceSex, targets, bodyAnchors);
            Interlocked.Add(ref added, count);
        });

        return (added, violations);
    }

    /// <summary>
    /// Emits a piece's body-pose animation frames under each explicit (sex, id) target. Returns the number of
    /// animation records added — 0 when no target resolved. Clip frames are NOT resampled: one overlay is
    /// emitted per authored frame, at that frame's phase index.
    /// </summary>
    internal static int EmitPoses(
        AssetArchiveWriter writer,
        SpritePieceLoader.PieceData piece,
        EquipmentLayer layer,
        Sex pieceSex,
        IReadOnlyList<(Sex Sex, uint Id)> targets,
        BodyShiftAnchors.BySex bodyAnchors)
    {
        // Only body-anchored layers use the body anchor; if that sex has none, the layer falls
        // back to its schema shift mode and per-frame bounds.
        var hasBodyAnchor = BodyShiftAnchors.IsBodyAnchored(layer);
        var bodyAnchor = hasBodyAnchor ? bodyAnchors.For(pieceSex) : null;
        var shiftMode = bodyAnchor.HasValue ? HorizontalShiftMode.Aligned : EquipmentLayerSchema.ShiftModeFor(layer);
        var added = 0;

        foreach (var pose in BodyAnimationCatalog.AllPoses)
        {
            var clipName = BodyAnimationCatalog.ClipName(pose.Anim);

            foreach (var dir in EquipmentSpriteCompiler.AllDirections)
            {
                var clip = SpritePieceLoader.ResolveClip(piece.Manifest, clipName, dir);

                if (clip is null)
                {
                    // A pose with no clip for this direction is skipped and emits no records.
                    continue;
                }

                var clipFrames = clip.Clip.Frames;

                // One anchor for the whole pose when body-seam anchored: the body's group anchor for this
                // direction; otherwise each frame anchors on its own bounds.
                var anchorOverride = bodyAnchor.HasValue ? BodyShiftAnchors.GroupAnchor(bodyAnchor.Value, dir) : null;

                for (var phase = 0; phase < clipFrames.Count; phase++)
                {
                    // Phase is the position in the clip, and frameIndex is the piece frame it
                    // names; records are keyed by phase.
                    var frameIndex = clipFrames[phase];

                    if (!SpritePieceLoader.FrameIsRenderable(piece.Frames[frameIndex].Bounds))
                    {
                        // Unrenderable frames leave a gap at that phase rather than failing the
                        // piece.
                        continue;
                    }

                    var composite = SpritePieceLoader.Composite(piece, frameIndex, shiftMode, anchorOverride ?? piece.Frames[frameIndex].Bounds);
                    var rgba = composite.Rgba;
                    var mask = composite.Mask;

                    if (clip.Mirrored)
                    {
                        // The dye mask is mirrored with the pixels so dye regions stay aligned
                        // after the flip.
                        CompilerPixelOps.MirrorHorizontallyInPlace(rgba, composite.Width, composite.Height);
                        if (mask is not null)
                        {
                            CompilerPixelOps.MirrorHorizontallyInPlaceBpp1(mask, composite.Width, composite.Height);
                        }
                    }

                    var sprite = new DyeableAnchoredSprite(
                        composite.Width, composite.Height, composite.AnchorX, composite.AnchorY, rgba, mask);

                    // The same sprite is written once per target, so a male piece on a shared
                    // layer doubles the count.
                    foreach (var target in targets)
                    {
                        writer.AddEquipmentAnimation(layer, target.Id, target.Sex, pose.Anim, dir, phase, sprite);
                        added++;
                    }
                }
            }

        }

        return added;
    }
}

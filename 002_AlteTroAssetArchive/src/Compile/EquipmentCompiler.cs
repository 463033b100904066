using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat.Validation;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles the asset-server's equipped-gear sprite pieces into the two archive tables:
/// <list type="bullet">
///   <item>the per-piece body-independent idle pose and</item>
///   <item>the per-frame body-pose overlays that make gear follow each body move,</item>
/// </list>
/// both from the pieces enumerated by <see cref="EquipmentPieces"/>. Pieces that fail validation are surfaced
/// as violations, never added.
///
/// Each piece is validated and loaded once; the actual emission is
/// <see cref="EquipmentSpriteCompiler"/> and <see cref="EquipmentAnimationCompiler"/>.
/// </summary>
public static class EquipmentCompiler
{
    /// <summary>
    /// Validates and loads each piece once, then feeds the same loaded piece to both the sprite and
    /// animation emitters.
    /// </summary>
    public static (int SpriteAdded, int AnimationAdded, IReadOnlyList<ConformanceViolation> Violations) AddTo(
        AssetArchiveWriter writer, string sourceDir)
    {
        var pieces = EquipmentPieces.Enumerate(sourceDir).ToArray();
        // Guard violations are collected before enumeration and returned even when there are no
        // pieces.
        var violations = EquipmentPieces.GuardViolations(sourceDir, "equipment-sprite").ToList();

        if (pieces.Length == 0)
        {
            return (0, 0, violations);
        }

        var bodyAnchors = BodyShiftAnchors.Load(sourceDir);

        var spriteAdded = 0;
        var animAdded = 0;

        var violationsLock = new object();

        ParallelHelpers.ForEachUnwrapped(pieces, item =>
        {
            var (layer, pieceId, pieceSex, dir) = item;
            var source = $"{layer.Layer}/{pieceId}/{pieceSex}";

            // A piece with any working-format violation emits nothing to either table; its
            // violations are mapped under the equipment-sprite family.
            var (wfViolations, piece) = SpritePieceValidator.ValidateDirectoryAndLoad(dir, null);
            if (wfViolations.Count > 0)
            {
                lock (violationsLock)
                {
                    violations.AddRange(SpritePieceConformance.Map("equipment-sprite", source, wfViolations));
                }
                return;
            }

            if (piece is null)
            {
                return;
            }

            var pieceLoader = SpritePieceLoader.FromLoaded(piece, dir);

            var targets = EquipmentLayerDirectories.EmissionTargets(layer, pieceSex, pieceId);

            if (targets.Length == 0)
            {
                // Skipped before either emitter runs, so both counts stay in step for this piece.
                return; // not resolved to any (sex, id) the client queries
            }

            // May be null when that sex has no body anchor; EmitPiece then anchors frames on their
            // own bounds.
            var bodyAnchor = bodyAnchors.For(pieceSex);
            var count = EquipmentSpriteCompiler.EmitPiece(writer, pieceLoader, layer.Layer, targets, bodyAnchor);
            Interlocked.Add(ref spriteAdded, count);
            var anim = EquipmentAnimationCompiler.EmitPoses(writer, pieceLoader, layer.Layer, pieceSex, targets, bodyAnchors);
            Interlocked.Add(ref animAdded, anim);
        });

        return (spriteAdded, animAdded, violations);
    }
}

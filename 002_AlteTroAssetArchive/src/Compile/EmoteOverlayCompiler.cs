/*
 * Writes the emote overlay sprites from the ui/emot01 piece under the source directory, giving
 * each frame an East record and a mirrored West record per sex. A structural conformance check
 * runs first, and any violation stops the piece with nothing written. Each frame is composited in
 * aligned mode against that sex's body anchor, so the overlays line up with the body. Frames with
 * unrenderable bounds still get a fully transparent record, so every frame index has an entry.
 */
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>Compiles the asset-server's emot01 emote overlay piece.</summary>
public static class EmoteOverlayCompiler
{
    private const string Family = "emote-overlay";

    private static string PieceDir(string sourceDir) => Path.Combine(sourceDir, "ui", "emot01");

    public static (int Added, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var dir = PieceDir(sourceDir);

        // A missing piece directory is not an error: it yields zero records and no violations.
        if (!Directory.Exists(dir))
        {
            return (0, Array.Empty<ConformanceViolation>());
        }

        var violations = SpritePieceConformance.Structural(Family, "emot01", dir);
        if (violations.Count > 0)
        {
            return (0, violations);
        }

        var piece = SpritePieceLoader.LoadPiece(dir);

        if (piece is null || piece.Frames.Count == 0)
        {
            return (0, Array.Empty<ConformanceViolation>());
        }

        var bodyAnchors = BodyShiftAnchors.Load(sourceDir);
        var added = 0;
        var sexes = new[] { Sex.Male, Sex.Female };

        foreach (var sex in sexes)
        {
            var body = bodyAnchors.For(sex);

            // A sex with no body anchors is skipped entirely, so none of its overlays are emitted.
            if (!body.HasValue)
            {
                continue;
            }

            var rightUnion = body.Value.Right;

            for (var index = 0; index < piece.Frames.Count; index++)
            {
                var frame = piece.Frames[index];
                // A blank frame's canvas is at least CanvasHeight, or taller when the frame's
                // bounds reach further down.
                var height = Math.Max(CompilerPixelOps.CanvasHeight, frame.Bounds.Bottom);
                byte[] rgba;

                if (SpritePieceLoader.FrameIsRenderable(frame.Bounds))
                {
                    var composite = SpritePieceLoader.Composite(
                        piece, index, HorizontalShiftMode.Aligned, rightUnion);

                    rgba = composite.Rgba;
                    height = composite.Height;
                }
                else
                {
                    rgba = new byte[CompilerPixelOps.CanvasWidth * height * 4];
                }

                // The copy is needed because mirroring works in place, and the unflipped rgba is
                // still written for East.
                var west = (byte[])rgba.Clone();
                CompilerPixelOps.MirrorHorizontallyInPlace(west, CompilerPixelOps.CanvasWidth, height);

                writer.AddEmoteOverlay(
                    (uint)index, sex, Direction.East,
                    new AnchoredSprite(CompilerPixelOps.CanvasWidth, height,
                        CompilerPixelOps.CanvasAnchorX, CompilerPixelOps.CanvasAnchorY, rgba));

                writer.AddEmoteOverlay(
                    (uint)index, sex, Direction.West,
                    new AnchoredSprite(CompilerPixelOps.CanvasWidth, height,
                        CompilerPixelOps.CanvasAnchorX, CompilerPixelOps.CanvasAnchorY, west));

                // For example, 10 frames with anchors for both sexes give 2 × 10 × 2 = 40 records.
                added += 2;
            }
        }

        return (added, Array.Empty<ConformanceViolation>());
    }
}

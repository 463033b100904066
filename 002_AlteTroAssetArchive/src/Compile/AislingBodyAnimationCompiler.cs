using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles the aisling body's equipment-independent action poses into
/// <see cref="AssetKind.AislingBodyAnimation"/> entries: for every base body piece, each pose and each
/// direction, the pose clip's frames are composited against the idle clip's first frame as the feet
/// baseline (falling back to the pose clip's own first frame when there is no idle clip). A direction
/// whose pose clip is absent produces no entries.
/// </summary>
public static class AislingBodyAnimationCompiler
{
    private const string Family = "aisling-body-animation";

    public static (int Added, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var pieces = BodyPieces.Enumerate(sourceDir).ToArray();
        int added = 0;
        var violations = new List<ConformanceViolation>();
        object violationsLock = new();
        // The body runs concurrently across pieces, so violations are added under a lock and the
        // count through Interlocked.
        ParallelHelpers.ForEachUnwrapped(pieces, item =>
        {
            var (sex, pieceId, dir) = item;
            string pieceKey = $"{sex}/{pieceId}";

            var structural = SpritePieceConformance.Structural(Family, pieceKey, dir, null);
            // A piece with structural problems only reports them and emits no entries.
            if (structural.Count > 0) { lock (violationsLock) { violations.AddRange(structural); } return; }

            var loaded = SpritePieceLoader.LoadPiece(dir);
            // A piece with no frames has nothing to composite, and indexing Frames below would
            // fail.
            if (loaded is null || loaded.Frames.Count == 0) return;

            int workerAdded = 0;
            foreach (BodyAnimationCatalog.Pose pose in BodyAnimationCatalog.AllPoses)
            {
                string clipName = BodyAnimationCatalog.ClipName(pose.Anim);
                foreach (Direction direction in EquipmentSpriteCompiler.AllDirections)
                {
                    var resolved = SpritePieceLoader.ResolveClip(loaded.Manifest, clipName, direction);
                    if (resolved is null) continue;
                    var clip = resolved.Clip;

                    // The idle baseline is shared by every pose, so frames from different poses
                    // line up on the same feet position.
                    var idleResolved = SpritePieceLoader.ResolveClip(loaded.Manifest, "idle", direction);
                    var feetFrame = idleResolved is not null ? loaded.Frames[idleResolved.Clip.Frames[0]] : loaded.Frames[clip.Frames[0]];
                    var feet = feetFrame.Bounds;

                    for (int phase = 0; phase < clip.Frames.Count; phase++)
                    {
                        int frameIndex = clip.Frames[phase];
                        var bounds = loaded.Frames[frameIndex].Bounds;
                        // The fallback height is at least 85 rows so a placeholder never
                        // collapses; a rendered frame takes the composite's height instead.
                        int actionHeight = Math.Max(CompilerPixelOps.CanvasHeight, bounds.Bottom);

                        byte[] rgba;
                        if (SpritePieceLoader.FrameIsRenderable(bounds))
                        {
                            // Mirroring runs after compositing, so the feet alignment is computed
                            // on the unmirrored frame.
                            var result = SpritePieceLoader.Composite(loaded, frameIndex, HorizontalShiftMode.SequenceOverride, feet);
                            rgba = result.Rgba;
                            actionHeight = result.Height;
                            if (resolved.Mirrored)
                                CompilerPixelOps.MirrorHorizontallyInPlace(rgba, result.Width, result.Height);
                        }
                        else
                        {
                            // An omitted frame: a transparent placeholder keeps the cycle's fixed length.
                            rgba = new byte[CompilerPixelOps.CanvasWidth * actionHeight * 4];
                        }
                        // Every phase emits an entry, including placeholders, so phase numbers
                        // stay contiguous 0..Count-1.
                        writer.AddAislingBodyAnimation(pieceId, sex, pose.Anim, direction, phase,
                            new AnchoredSprite(CompilerPixelOps.CanvasWidth, actionHeight,
                                CompilerPixelOps.CanvasAnchorX, CompilerPixelOps.CanvasAnchorY, rgba));
                        workerAdded++;
                    }
                }
            }
            // Each worker counts locally and adds once, which keeps contention on the shared total
            // to one atomic add per piece.
            Interlocked.Add(ref added, workerAdded);
        });
        return (added, violations);
    }
}

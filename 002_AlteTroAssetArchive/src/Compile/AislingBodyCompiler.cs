using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles the aisling body: the base-body piece's idle+walk phases as standalone
/// equipment-independent entries. One <see cref="AssetKind.AislingBody"/> per (sex, piece,
/// direction, phase) — phase 0 is idle frame 0, phases 1-4 are walk frames 0-3. A direction with
/// no idle clip is skipped, as is a walk phase the walk clip does not have or a frame that is not
/// renderable. Every phase is composited against the idle's first frame as the shared feet baseline.
/// </summary>
public static class AislingBodyCompiler
{
    /// <summary>Idle + walk.0-3.</summary>
    internal const int WalkPhases = 5;

    private const string Family = "aisling-body";

    /// <summary>
    /// Only this piece id is held to the full base-clip set; other pieces may leave clips out.
    /// </summary>
    private const uint BaseBodyId = 1u;

    /// <summary>Compiles every enumerated body piece.</summary>
    public static (int Added, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var pieces = BodyPieces.Enumerate(sourceDir).ToArray();
        int added = 0;
        var violations = new List<ConformanceViolation>();
        object violationsLock = new();
        // Runs in parallel per piece; violations are shared under violationsLock, and added is
        // summed atomically per worker.
        ParallelHelpers.ForEachUnwrapped(pieces, item =>
        {
            var (sex, pieceId, dir) = item;
            string pieceKey = $"{sex}/{pieceId}";

            var structural = SpritePieceConformance.Structural(Family, pieceKey, dir, null);
            if (structural.Count > 0) { lock (violationsLock) { violations.AddRange(structural); } return; }

            var loaded = SpritePieceLoader.LoadPiece(dir);
            // Unlike the animation compiler, an empty frame list is not rejected here; frame
            // indexing relies on the manifest's clips.
            if (loaded is null) return;

            // The base body must carry the full set of base clips.
            if (pieceId == BaseBodyId)
            {
                var missing = new List<ConformanceViolation>();
                SpritePieceConformance.AddMissingBaseClips(Family, pieceKey, loaded.Manifest, missing);
                // A base body missing clips is reported and skipped as a whole, so no partial body
                // set is written.
                if (missing.Count > 0) { lock (violationsLock) { violations.AddRange(missing); } return; }
            }

            int workerAdded = 0;
            foreach (Direction direction in EquipmentSpriteCompiler.AllDirections)
            {
                var idleResolved = SpritePieceLoader.ResolveClip(loaded.Manifest, "idle", direction);
                if (idleResolved is null) continue; // no idle anchor to share a baseline against
                var walkResolved = SpritePieceLoader.ResolveClip(loaded.Manifest, "walk", direction);
                // All five phases share this baseline, so walk frames keep the feet position of
                // idle frame 0.
                FrameBounds feet = loaded.Frames[idleResolved.Clip.Frames[0]].Bounds;

                for (int phase = 0; phase < WalkPhases; phase++)
                {
                    int frameIndex;
                    bool mirrored;
                    if (phase == 0)
                    {
                        frameIndex = idleResolved.Clip.Frames[0];
                        mirrored = idleResolved.Mirrored;
                    }
                    else
                    {
                        // Phases skipped here leave gaps in phase numbers; consumers cannot assume
                        // 0..4 are all present.
                        if (walkResolved is null || phase - 1 >= walkResolved.Clip.Frames.Count) continue;
                        frameIndex = walkResolved.Clip.Frames[phase - 1];
                        mirrored = walkResolved.Mirrored;
                    }

                    // Unlike the animation compiler, an unrenderable frame gets no placeholder and
                    // is simply left out.
                    if (!SpritePieceLoader.FrameIsRenderable(loaded.Frames[frameIndex].Bounds)) continue;

                    var result = SpritePieceLoader.Composite(loaded, frameIndex, HorizontalShiftMode.SequenceOverride, feet);
                    byte[] rgba = result.Rgba;
                    if (mirrored)
                        CompilerPixelOps.MirrorHorizontallyInPlace(rgba, result.Width, result.Height);
                    // Here the composite's own anchor is kept, while the animation compiler uses a
                    // fixed 111-wide canvas anchored at (55, 70).
                    writer.AddAislingBody(pieceId, sex, direction, phase,
                        new AnchoredSprite(result.Width, result.Height, result.AnchorX, result.AnchorY, rgba));
                    workerAdded++;
                }
            }
            System.Threading.Interlocked.Add(ref added, workerAdded);
        });
        return (added, violations);
    }
}

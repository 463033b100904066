using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat;
using AlteTro.Assets.WorkingFormat.Validation;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles <c>effects/&lt;effectId&gt;/</c> working-format piece directories into <c>TYPE_EFFECT</c> animated-effect payloads.
/// Each directory is a working-format sprite piece: a <c>play</c> clip, the effect draw blend riding
/// <c>manifest.blendMode</c>, the placement pivot riding each frame's <c>pivotX/pivotY</c>.
/// </summary>
/// <remarks>
/// <see cref="AddTo"/> scans the source root, validates every <c>&lt;effectId&gt;</c> directory as a working-format
/// piece, and adds the <c>TYPE_EFFECT</c> payload for every valid one. A non-conformant directory is a
/// HARD violation, returned to the caller.
/// </remarks>
public static class EffectCompiler
{
    private const string Family = "effect";

    /// <summary>
    /// Validates every <c>&lt;effectId&gt;</c> directory under <c>effects/</c> of the source root and adds its
    /// <c>TYPE_EFFECT</c> payload to <paramref name="writer"/>. A directory that fails
    /// <see cref="SpritePieceValidator.ValidateDirectory(string,SpritePieceConstraints?)"/>, payload building, or
    /// <see cref="EffectConformance.Validate(uint,EffectPayload)"/> is a hard violation.
    /// </summary>
    /// <returns>The added-payload count, a zero dedupe count and the (possibly empty) violation list.</returns>
    public static (int Added, int Deduped, IReadOnlyList<ConformanceViolation> Violations) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        string effectsDir = Path.Combine(sourceDir, "effects");
        if (!Directory.Exists(effectsDir))
            return (0, 0, Array.Empty<ConformanceViolation>());

        int added = 0;
        List<ConformanceViolation> violations = new();
        // The loop body runs in parallel; the violation list is not thread-safe, so every AddRange
        // goes through this lock.
        object violationsLock = new();

        // Each effect directory is processed independently; shared results are guarded by the lock.
        ParallelHelpers.ForEachUnwrapped(Directory
            .EnumerateDirectories(effectsDir)
            .Where(d => uint.TryParse(Path.GetFileName(d), out _)).ToArray(), pieceDir =>
            {
                uint effectId = uint.Parse(Path.GetFileName(pieceDir));

                // The piece must pass the working-format validator before it is loaded.
                IReadOnlyList<WorkingFormatViolation> wfViolations = SpritePieceValidator.ValidateDirectory(
                    pieceDir);
                // A directory that fails validation is never loaded, so Load below only sees
                // pieces that passed.
                if (wfViolations.Count > 0)
                {
                    lock (violationsLock)
                    {
                        violations.AddRange(wfViolations.Select(v => new ConformanceViolation(Family, effectId.ToString(), v.Rule,
                            $"{v.Path}: {v.Message}")));
                    }
                    return;
                }

                SpritePiece piece = SpritePieceIO.Load(pieceDir);

                List<ConformanceViolation> payloadViolations = new();
                EffectPayload? payload = BuildPayload(effectId, piece, payloadViolations);
                // A null payload always comes with a violation, but the null check keeps the
                // payload non-null below.
                if (payloadViolations.Count > 0 || payload is null)
                {
                    lock (violationsLock) violations.AddRange(payloadViolations);
                    return;
                }

                // The loaded-payload conformance check.
                foreach (ConformanceViolation v in EffectConformance.Validate(effectId, payload))
                    payloadViolations.Add(v);
                if (payloadViolations.Count > 0)
                {
                    lock (violationsLock) violations.AddRange(payloadViolations);
                    return;
                }

                // AddEffect is called from several threads at once, outside the lock.
                writer.AddEffect(effectId, payload);
                // Interlocked is used because added is shared across the parallel iterations.
                Interlocked.Increment(ref added);
            });

        // The dedupe count is always zero for effects.
        return (added, 0, violations);
    }

    /// <summary>
    /// Decodes the working-format <c>play</c> clip of a loaded piece into a <see cref="EffectPayload"/>:
    /// the frames in clip order, a UNIFORM frame interval (in milliseconds) from the clip's <c>durationsMs</c>,
    /// the <see cref="EffectBlend"/> mode from <c>manifest.blendMode</c> (additive → <see cref="EffectBlend.Additive"/>,
    /// self-alpha → <see cref="EffectBlend.SelfAlpha"/>, otherwise <see cref="EffectBlend.Normal"/>), and each frame's
    /// pivot. Returns <c>null</c> when the piece lacks a non-empty <c>play</c> clip or the durations are missing
    /// or mixed (each emits a violation).
    /// </summary>
    /// <remarks>
    /// An EMPTY frame, or one without a bitmap, becomes a fully-transparent <c>1×1</c> spacer so the
    /// frame indices stay stable.
    /// </remarks>
    internal static EffectPayload? BuildPayload(uint effectId, SpritePiece piece, List<ConformanceViolation> violations)
    {
        SpritePieceManifest manifest = piece.Manifest;

        // If several clips are named play, only the first one is used.
        SpriteClip? play = manifest.Clips.FirstOrDefault(c => c.Name == "play");
        if (play is null || play.Frames.Count == 0)
        {
            violations.Add(new(Family, effectId.ToString(), "effect-play-clip-missing",
                "effect piece has no non-empty 'play' clip"));
            return null;
        }

        // The uniform frame interval (ms) from the clip's per-frame durations.
        int? intervalMs = ResolveUniformInterval(effectId, play, violations);
        if (intervalMs is null) return null;

        // The draw blend from the manifest draw property.
        EffectBlend blend = manifest.BlendMode switch
        {
            BlendMode.Additive => EffectBlend.Additive,
            BlendMode.SelfAlpha => EffectBlend.SelfAlpha,
            _ => EffectBlend.Normal,
        };

        // The `play` clip frames in clip order, the pivot carried per frame, a fully-transparent
        // 1×1 spacer for an EMPTY frame.
        EffectFramePayload[] frames = new EffectFramePayload[play.Frames.Count];
        for (int i = 0; i < play.Frames.Count; i++)
        {
            int index = play.Frames[i];
            SpriteFrame frame = manifest.Frames[index];
            // A frame without a pivot defaults to (0, 0), the top-left corner.
            int pivotX = frame.PivotX ?? 0, pivotY = frame.PivotY ?? 0;
            if (frame.IsEmpty || !piece.Frames.TryGetValue(index, out FrameImage? image))
            {
                // Four zero bytes make one transparent RGBA pixel, so the slot is kept and the
                // frame indices do not shift.
                frames[i] = new EffectFramePayload(1, 1, pivotX, pivotY, new byte[4]);
                continue;
            }

            // The pixel buffer is passed on as the same array, not copied.
            frames[i] = new EffectFramePayload(image.Width, image.Height, pivotX, pivotY, image.RgbaPixels);
        }

        return new EffectPayload(intervalMs.Value, blend, frames);
    }

    /// <summary>
    /// The clip's uniform per-frame interval, in milliseconds, capped at 65535. Returns <c>null</c> and
    /// emits a violation when the durations are absent or mixed; a non-positive uniform duration falls back
    /// to <see cref="DefaultIntervalMs"/>.
    /// </summary>
    private static int? ResolveUniformInterval(uint effectId, SpriteClip clip, List<ConformanceViolation> violations)
    {
        IReadOnlyList<int> durations = clip.DurationsMs;
        // A clip with no durations is a violation; there is no silent default for it.
        if (durations is null || durations.Count <= 0)
        {
            violations.Add(new(Family, effectId.ToString(), "effect-durations-missing",
                "effect 'play' clip has no durationsMs (needed for the frame interval)"));
            return null;
        }

        // Every step must match the first; durations of 80, 80, 90 fail at step 2.
        int first = durations[0];
        for (int i = 1; i < durations.Count; i++)
        {
            if (durations[i] != first)
            {
                violations.Add(new(Family, effectId.ToString(), "effect-durations-nonuniform",
                    $"effect 'play' clip has mixed durations ({first} vs {durations[i]} at " +
                    $"step {i}); the payload carries a single frame interval"));
                return null;
            }
        }

        // Positive and within the uint16 wire slot; a non-positive interval falls back to the default.
        return first > 0 ? Math.Min(first, 65535) : DefaultIntervalMs;
    }

    /// <summary>
    /// Default frame interval (ms) when the clip's uniform duration is not positive (100 ms).
    /// </summary>
    private const int DefaultIntervalMs = 100;
}

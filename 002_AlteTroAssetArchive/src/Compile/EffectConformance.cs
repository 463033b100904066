using System.Collections.Generic;
using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Effect (spell effect) conformance — applies uniformly to both legacy-converted and
/// native <c>effect/&lt;id&gt;.json</c> sources.
///
/// Conformance is about <b>structural well-formedness</b>, not visual fidelity.
/// </summary>
public static class EffectConformance
{
    /// <summary>
    /// Caps on frame count and on each frame side, checked per effect and per frame below.
    /// </summary>
    public const int MaxFrames = 4096;
    public const int MaxDimension = 4096;

    /// <summary>
    /// Collects every violation instead of stopping at the first, so one run reports all problems;
    /// the list is empty when the effect conforms.
    /// </summary>
    public static IReadOnlyList<ConformanceViolation> Validate(uint effectId, EffectPayload payload)
    {
        var source = effectId.ToString();
        var violations = new List<ConformanceViolation>();

        // FrameIntervalMs is persisted as ushort; the converter is expected to clamp.
        if (payload.FrameIntervalMs < 1 || payload.FrameIntervalMs > 65535)
        {
            violations.Add(new ConformanceViolation("effect", source, "frame-interval-range",
                $"FrameIntervalMs={payload.FrameIntervalMs}, expected [1, 65535]"));
        }

        if (!Enum.IsDefined(payload.BlendMode))
        {
            violations.Add(new ConformanceViolation("effect", source, "blend-mode-valid",
                $"BlendMode={(byte)payload.BlendMode} is not a defined EffectBlend value"));
        }

        if (payload.Frames.Length < 1)
        {
            violations.Add(new ConformanceViolation("effect", source, "frame-count-nonempty",
                "effect has zero frames"));
            // With no frames the effect-not-empty check below would also fire, so returning here
            // keeps a single violation for an empty effect.
            return violations; // nothing further to check
        }

        if (payload.Frames.Length > MaxFrames)
        {
            violations.Add(new ConformanceViolation("effect", source, "frame-count-max",
                $"{payload.Frames.Length} frames exceeds {MaxFrames}"));
        }

        // "Not empty" means at least one frame carries visible pixels. We deliberately
        // don't reject effects with some fully-transparent frames; only an effect whose
        // every frame is fully transparent is reported.
        var anyOpaque = false;

        for (var i = 0; i < payload.Frames.Length; i++)
        {
            var frame = payload.Frames[i];

            if (frame.Width < 1 || frame.Height < 1)
            {
                violations.Add(new ConformanceViolation("effect", source, "frame-dims-positive",
                    $"frame {i} has non-positive dimensions {frame.Width}x{frame.Height}"));
                // Skips the length and alpha checks, since a non-positive size gives no meaningful
                // expected length.
                continue;
            }

            if (frame.Width > MaxDimension || frame.Height > MaxDimension)
            {
                violations.Add(new ConformanceViolation("effect", source, "frame-dims-max",
                    $"frame {i} is {frame.Width}x{frame.Height}, exceeds {MaxDimension}"));
            }

            // Computed as long so a huge width times height cannot overflow int; a 4096x4096 frame
            // expects 67,108,864 bytes.
            var expected = (long)frame.Width * frame.Height * 4;
            if (frame.RgbaPixels.Length != expected)
            {
                violations.Add(new ConformanceViolation("effect", source, "frame-rgba-length",
                    $"frame {i} RGBA length {frame.RgbaPixels.Length} != {expected} for {frame.Width}x{frame.Height}"));
                // A mis-sized buffer is not scanned for alpha, so it never counts toward the
                // effect being visible.
                continue;
            }

            // Once one visible frame is found, later frames are not scanned for alpha.
            if (!anyOpaque && HasNonTransparentPixel(frame.RgbaPixels))
            {
                anyOpaque = true;
            }
        }

        // Also fires when every frame was skipped for bad dimensions or length, because then no
        // frame set anyOpaque.
        if (!anyOpaque)
        {
            violations.Add(new ConformanceViolation("effect", source, "effect-not-empty",
                "every frame is fully transparent (alpha 0) — likely a decode failure"));
        }

        return violations;
    }

    private static bool HasNonTransparentPixel(byte[] rgba)
    {
        // Starts at 3 and steps by 4 so only the alpha byte of each RGBA pixel is read.
        for (var i = 3; i < rgba.Length; i += 4)
        {
            if (rgba[i] != 0) return true;
        }
        return false;
    }
}

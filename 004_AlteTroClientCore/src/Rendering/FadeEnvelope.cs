using System;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Pure alpha-envelope arithmetic for a fading world effect — fade in over
/// <c>fadeInMs</c>, hold, then fade out over <c>fadeOutMs</c> ending at
/// <c>ageMs == holdMs + fadeOutMs</c>. Clamped to <c>[0, 1]</c>.
/// </summary>
public static class FadeEnvelope
{
    public static float Alpha(long ageMs, long fadeInMs, long holdMs, long fadeOutMs)
    {
        // Example with fadeIn 100, hold 500, fadeOut 200: age 50 gives 0.5, age 300 gives 1, age
        // 600 gives 0.5, age 700 gives 0.
        var fadeInNorm = ageMs >= fadeInMs ? 1f : (float)ageMs / fadeInMs;
        // The fade-out is timed from holdMs, so the hold includes the fade-in time rather than
        // following it.
        var remaining = holdMs + fadeOutMs - ageMs;
        var fadeOutNorm = remaining >= fadeOutMs ? 1f : (float)remaining / fadeOutMs;
        var raw = Math.Min(fadeInNorm, fadeOutNorm);
        // The clamp brings ages past the end (negative remaining) and negative ages to the [0, 1]
        // range.
        return Math.Clamp(raw, 0f, 1f);
    }
}

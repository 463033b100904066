using System;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Presentation motion for one captured number. It lives in render because only
/// the host has a sprite-derived <c>letterSpace</c> and ticks on its own clock.
/// </summary>
/// <remarks>
/// The foreground number rises linearly; the passive number rises with a
/// squared ease-out. Rise is returned in units of <c>letterSpace</c>, so the host
/// scales it with its own sprites.
/// </remarks>
public static class FloatingNumberMotion
{
    /// <summary>
    /// Progress at which the passive number is fully opaque. Starting it at zero
    /// and easing to full over the first tenth of its life avoids a pop on admission.
    /// </summary>
    public const float SeepFadeIn = 0.1f;

    /// <summary>
    /// Opacity at normalized age <paramref name="t"/>: the foreground number fades
    /// linearly over its life, while the passive number fades in over
    /// <see cref="SeepFadeIn"/> and then fades out linearly.
    /// </summary>
    public static float Alpha(FloatingNumber number, float t)
    {
        if (!number.Passive)
        {
            return 1f - t;
        }

        // Example: t 0.05 gives 0.5, t 0.1 gives 1, t 0.55 gives 0.5, t 1 gives 0.
        return t < SeepFadeIn ? t / SeepFadeIn : 1f - (t - SeepFadeIn) / (1f - SeepFadeIn);
    }

    /// <summary>
    /// Rise at normalized age <paramref name="t"/>, in units of the font's
    /// <c>letterSpace</c> — the caller multiplies by the resolved step.
    /// Linear for a foreground number, squared-ease-out for a passive one.
    /// </summary>
    public static float Rise(FloatingNumber number, float t)
    {
        if (!number.Passive)
        {
            return t;
        }

        var remaining = 1f - t;
        // Example: t 0.5 gives 0.75, so the passive number rises fast at first and slows near the
        // end.
        return 1f - remaining * remaining;
    }
}

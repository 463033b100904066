namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Spotlight radial falloff, as a single-sided gradient stop table.
/// </summary>
/// <remarks>
/// The alpha is full at the centre and nothing at the rim, with a mid stop at
/// <see cref="MidStop"/> carrying <see cref="MidAlpha"/>; the ramp between stops is linear.
/// </remarks>
public static class LightFalloff
{
    /// <summary>
    /// Radial distance fraction of the mid stop.
    /// </summary>
    public const float MidStop = 0.6f;

    /// <summary>
    /// Alpha at <see cref="MidStop"/>.
    /// </summary>
    public const float MidAlpha = 0.35f;

    /// <summary>
    /// Alpha at a normalized radius <c>t ∈ [0, 1]</c> (0 = centre; 1 = rim).
    /// </summary>
    /// <param name="t">Normalized radius; out-of-range values clamp to [0, 1].</param>
    /// <returns>
    /// Linear alpha ramp: 1 at the centre down to <see cref="MidAlpha"/> at
    /// <see cref="MidStop"/>, then down to 0 at the rim.
    /// </returns>
    public static float At(float t)
    {
        if (t <= 0f)
        {
            return 1f;
        }

        if (t >= 1f)
        {
            return 0f;
        }

        // Example: t 0.3 gives 0.675, t 0.6 gives 0.35, t 0.8 gives 0.175.
        return t <= MidStop
            ? 1f + (MidAlpha - 1f) * (t / MidStop)
            : MidAlpha * (1f - (t - MidStop) / (1f - MidStop));
    }
}

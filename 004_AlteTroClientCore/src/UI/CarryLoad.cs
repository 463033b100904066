namespace AlteTro.Client.Core.UI;

/// <summary>How strained the carried weight reads.</summary>
public enum CarryLoadTier
{
    /// <summary>Light to medium load: calm fill, default ink.</summary>
    Light,

    /// <summary>At or over <see cref="CarryLoad.LadenAt"/> of capacity: warmer fill.</summary>
    Laden,

    /// <summary>At or over capacity: strongest fill.</summary>
    Overweight,
}

/// <summary>The display fields for one load readout, ready to draw.</summary>
public readonly record struct CarryLoadView(
    float Fraction,
    CarryLoadTier Tier,
    string Caption);

/// <summary>
/// Maps raw carried weight + capacity to the command bar's fill fraction,
/// tier, and legible caption.
///
/// Plain, no ImGui context, no platform service: this is the logic the
/// chrome's load readout reads, so tests prove the breakpoints and caption
/// formatting exactly where they run.
/// </summary>
public static class CarryLoad
{
    /// <summary>
    /// Fill fraction at and above which the load reads as <see
    /// cref="CarryLoadTier.Laden"/>. The tier never reaches <see
    /// cref="CarryLoadTier.Overweight"/> below a full bar.
    /// </summary>
    public const float LadenAt = 0.75f;

    /// <summary>
    /// <c>null</c> when <paramref name="max"/> is <c>0</c>: an uninitialized
    /// snapshot has no capacity to ratio against.
    /// </summary>
    public static CarryLoadView? For(uint current, uint max)
    {
        // A capacity of zero would make the ratio infinite or NaN, so no view is produced at all.
        if (max == 0)
        {
            return null;
        }

        // The fraction is clamped so an overloaded bar stays full. For example, 150 / 100 fills to
        // 1, while the caption still reads 150 / 100.
        var fraction = Math.Clamp((float)current / max, 0f, 1f);
        // The tier is decided on raw integers rather than the clamped fraction, so Overweight
        // begins exactly at current == max. For example, 75 / 100 is Laden and 74 / 100 is Light.
        var tier = current >= max
            ? CarryLoadTier.Overweight
            : fraction >= LadenAt ? CarryLoadTier.Laden : CarryLoadTier.Light;
        return new CarryLoadView(fraction, tier, $"Weight: {current} / {max}");
    }
}

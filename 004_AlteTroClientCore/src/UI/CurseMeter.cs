namespace AlteTro.Client.Core.UI;
using AlteTro.Networking.Protocol;

/// <summary>
/// Derives the overhead curse meter's colour and filled-pip count from the visible player's tier.
/// </summary>
/// <remarks>
/// Tier 1 is gold-yellow, tier 2 orange, tier 3 red-orange, tier 4 red and tier 5 deep crimson.
/// </remarks>
public static class CurseMeter
{
    /// <summary>Number of pips the meter has.</summary>
    public const int PipCount = 5;

    /// <summary>
    /// The meter's colour and filled-pip count for <paramref name="tier"/>, or <see langword="null"/>
    /// when no meter is drawn — no tier, tier zero, or an unknown tier value.
    /// </summary>
    public static CurseMeterStyle? ForTier(CurseTier? tier)
    {
        // A null tier, tier zero or any unlisted value falls to the default and draws no meter.
        switch (tier)
        {
            case CurseTier.Beag:
                // The filled-pip count equals the tier number, so tier 5 fills all PipCount pips.
                // Colour channels run 0 to 1 and darken toward red as the tier rises.
                return new CurseMeterStyle(1, new ElementRgb(0.918f, 0.761f, 0.227f));
            case CurseTier.Normal:
                return new CurseMeterStyle(2, new ElementRgb(0.910f, 0.569f, 0.180f));
            case CurseTier.Mor:
                return new CurseMeterStyle(3, new ElementRgb(0.875f, 0.369f, 0.110f));
            case CurseTier.Ard:
                return new CurseMeterStyle(4, new ElementRgb(0.800f, 0.133f, 0.133f));
            case CurseTier.Danaan:
                return new CurseMeterStyle(5, new ElementRgb(0.557f, 0.063f, 0.063f));
            default:
                return null;
        }
    }
}

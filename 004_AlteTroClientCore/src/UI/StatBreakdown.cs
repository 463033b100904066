/*
 * Each row builder formats its base and full values with the invariant culture. It then passes one
 * difference to both FormatDelta, for the signed text, and SignFor, for the colouring, so text and
 * colour always agree. Integer rows subtract raw ints, Haste rounds its difference to hundredths
 * first, and Percent rounds each value to a whole percent before subtracting.
 */
using System.Globalization;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// The pure builder that turns a server-supplied <see cref="StatDetailsSnapshot"/>
/// into the rows the Stats page renders.
/// </summary>
public static class StatBreakdown
{
    /// <summary>
    /// Equals the number of rows CoreAttributes builds, so the two must change together.
    /// </summary>
    public const int CoreAttributeCount = 5;

    /// <summary>
    /// The five core attribute rows, in the order they appear on the page.
    /// </summary>
    public static IReadOnlyList<StatRowDisplay> CoreAttributes(StatDetailsSnapshot d) =>
    [
        Integer("Strength",     d.BaseStr, d.FullStr),
        Integer("Intelligence", d.BaseInt, d.FullInt),
        Integer("Wisdom",       d.BaseWis, d.FullWis),
        Integer("Constitution", d.BaseCon, d.FullCon),
        Integer("Dexterity",    d.BaseDex, d.FullDex),
    ];

    /// <summary>
    /// With lowerIsBetter the colouring flips: base 12 and full 15 gives "+3" marked Bad instead of
    /// Good.
    /// </summary>
    public static StatRowDisplay Integer(string label, int baseValue, int fullValue, bool lowerIsBetter = false)
    {
        int delta = fullValue - baseValue;
        return new StatRowDisplay(
            label,
            BaseText: baseValue.ToString(CultureInfo.InvariantCulture),
            FullText: fullValue.ToString(CultureInfo.InvariantCulture),
            DeltaText: FormatDelta(delta, static d => Math.Abs(d).ToString(CultureInfo.InvariantCulture)),
            DeltaSign: SignFor(delta, lowerIsBetter));
    }

    public static StatRowDisplay Haste(string label, double baseValue, double fullValue)
    {
        // Both cells format with the same precision and the delta matches.
        double delta = fullValue - baseValue;
        // Rounding the difference keeps a float gap such as 0.004 from printing "+0.00". Rounded
        // to zero, it shows a dash and counts as Neutral.
        return new StatRowDisplay(
            label,
            BaseText: baseValue.ToString("0.00", CultureInfo.InvariantCulture),
            FullText: fullValue.ToString("0.00", CultureInfo.InvariantCulture),
            DeltaText: FormatDelta(RoundToHundredth(delta),
                                   static d => Math.Abs(d).ToString("0.00", CultureInfo.InvariantCulture)),
            DeltaSign: SignFor(RoundToHundredth(delta), lowerIsBetter: false));
    }

    public static StatRowDisplay Percent(string label, double baseFraction, double fullFraction)
    {
        // Rounding before subtracting makes the delta match the shown cells: 0.125 and 0.134 both
        // display 13%, so the delta is a dash, not a fraction.
        var basePct = (int)Math.Round(baseFraction * 100.0, MidpointRounding.AwayFromZero);
        var fullPct = (int)Math.Round(fullFraction * 100.0, MidpointRounding.AwayFromZero);
        int delta = fullPct - basePct;
        return new StatRowDisplay(
            label,
            BaseText: basePct.ToString(CultureInfo.InvariantCulture) + "%",
            FullText: fullPct.ToString(CultureInfo.InvariantCulture) + "%",
            DeltaText: FormatDelta(delta, static d => Math.Abs(d).ToString(CultureInfo.InvariantCulture) + "%"),
            DeltaSign: SignFor(delta, lowerIsBetter: false));
    }

    private static string FormatDelta<T>(T delta, Func<T, string> magnitude) where T : IComparable<T>
    {
        // default(T) is zero for the numeric types used here, so CompareTo yields the sign.
        // Negative values use a minus sign rather than a hyphen, followed by the absolute
        // magnitude.
        int sign = delta.CompareTo(default!);
        if (sign == 0) return "—";
        return (sign > 0 ? "+" : "−") + magnitude(delta);
    }

    private static StatDeltaSign SignFor<T>(T delta, bool lowerIsBetter) where T : IComparable<T>
    {
        int sign = delta.CompareTo(default!);
        if (sign == 0) return StatDeltaSign.Neutral;

        bool improved = lowerIsBetter ? sign < 0 : sign > 0;
        return improved ? StatDeltaSign.Good : StatDeltaSign.Bad;
    }

    private static double RoundToHundredth(double v)
        => Math.Round(v, 2, MidpointRounding.AwayFromZero);
}

namespace AlteTro.Client.Core.UI;

/// <summary>The size of a selectable row, per density — and the height that follows from
/// it. <see cref="MinimumHeight"/> is the floor: a row is never shorter than that, whatever
/// its content. What belongs here is what both the view and the hit test must agree on — the
/// height a row takes and the size its icon lands at — since they compute both independently
/// and a divergence is a click that misses.</summary>
public readonly record struct RowMetrics(int IconSize, int VerticalPadding)
{
    public const int MinimumHeight = 28;

    /// <summary>
    /// Any density but Comfortable falls back to icon size MinimumHeight and padding 6.
    /// </summary>
    public static RowMetrics For(RowDensity density) => density switch
    {
        RowDensity.Comfortable => new RowMetrics(40, VerticalPadding: 8),
        _ => new RowMetrics(MinimumHeight, VerticalPadding: 6),
    };

    /// <summary>
    /// Compact, content 12: max(28, 12 + 12) = 28; Comfortable, content 30: 30 + 16 = 46.
    /// </summary>
    public int HeightFor(int contentHeight) => System.Math.Max(MinimumHeight, contentHeight + 2 * VerticalPadding);
}

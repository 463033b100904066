namespace AlteTro.Client.Core.Rendering;

public readonly record struct PixelRect(int X, int Y, int Width, int Height)
{
    public int Right => X + Width;

    public int Bottom => Y + Height;

    public bool IsEmpty => Width <= 0 || Height <= 0;
}

/// <summary>
/// The barrier rail under the self health bar: a fill over the health rail,
/// scaled against the self max health (not the barrier bar) and clamped to
/// the rail. <see cref="Overflowing"/> flags <c>Barrier &gt; MaxHealth</c>
/// for a distinct fill tint.
/// </summary>
public readonly record struct BarrierRail(float Span, bool Overflowing)
{
    public bool Visible => Span > 0f;

    public static BarrierRail Measure(uint barrier, uint max)
    {
        // Zero max would divide by zero and zero barrier draws nothing, so both give the default,
        // invisible rail. Barrier 150 over max 100 clamps to span 1, overflowing.
        return max == 0 || barrier == 0
            ? default
            : new BarrierRail(Math.Min(barrier / (float)max, 1f), barrier > max);
    }
}

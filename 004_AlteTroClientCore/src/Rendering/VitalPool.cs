/*
 * Splits health and barrier fractions so that their sum never exceeds a full bar, shrinking vital
 * first.
 */
namespace AlteTro.Client.Core.Rendering;

public static class VitalPool
{
    public static (float Vital, float Barrier) Split(float vital, float barrier)
    {
        float clampedVital = Math.Clamp(vital, 0f, 1f);
        float clampedBarrier = Math.Clamp(barrier, 0f, 1f);
        // For vital 0.8 and barrier 0.5 the ceiling is 1, giving vital 0.5 and barrier 0.5.
        float ceiling = Math.Min(clampedVital + clampedBarrier, 1f);
        clampedBarrier = Math.Min(clampedBarrier, ceiling);
        return (ceiling - clampedBarrier, clampedBarrier);
    }

    public static (float Vital, float Barrier) Split(uint current, uint max, uint barrier)
    {
        if (max == 0)
        {
            return (0f, 0f);
        }

        return Split(current / (float)max, barrier / (float)max);
    }
}

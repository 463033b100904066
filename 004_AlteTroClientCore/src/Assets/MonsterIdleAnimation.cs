namespace AlteTro.Client.Core.Assets;

/// <summary>
/// Computes which frame index of an Idle clip to show given a clock. The clock may come from
/// anywhere (a wall clock or a per-process monotonic timer): equal clocks and serials yield
/// equal frames.
/// </summary>
public static class MonsterIdleAnimation
{
    /// <summary>
    /// The frame at <paramref name="now"/> (ms) over a clip that advances one frame every
    /// <paramref name="intervalMs"/> ms, offset by a per-instance <paramref name="serial"/> so
    /// monsters do not step in lockstep.
    /// </summary>
    public static int FrameIndex(ulong now, uint serial, int frameCount, ulong intervalMs)
    {
        // A single-frame clip or a zero interval always shows frame 0, which also keeps the modulo
        // and division below from dividing by zero.
        if (frameCount <= 1 || intervalMs == 0)
        {
            return 0;
        }

        // Example: now 2500, interval 500, serial 3, 4 frames gives (5 + 3) % 4 = 0. The sum is
        // unsigned, so it wraps rather than throws on overflow.
        return (int)((now / intervalMs + serial) % (ulong)frameCount);
    }

    /// <summary>Number of whole frames elapsed since the zero clock point.</summary>
    public static ulong Tick(ulong now, ulong intervalMs) =>
        intervalMs == 0 ? 0 : now / intervalMs;
}

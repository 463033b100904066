using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core;

/// <summary>Duration-bar math for the active-effects panel (spec: 60 s white→blue, then depleting).</summary>
public static class StatusEffectBar
{
    public const uint WindowSecs = 60;

    /// <summary>
    /// Bands are checked from the top down and each bound is exclusive: exactly 60000 ms is Red,
    /// exactly 20000 ms and zero are Blue.
    /// </summary>
    public static StatusEffectBand Band(ulong remainingMs) => remainingMs switch
    {
        > 60_000 => StatusEffectBand.White,
        > 50_000 => StatusEffectBand.Red,
        > 40_000 => StatusEffectBand.Orange,
        > 30_000 => StatusEffectBand.Yellow,
        > 20_000 => StatusEffectBand.Green,
        _ => StatusEffectBand.Blue,
    };

    /// <summary>
    /// Fill is 1 for anything at or above 60 s and linear below it, e.g. 15000 ms gives 15000 /
    /// 60000 = 0.25.
    /// </summary>
    public static float Fill(ulong remainingMs) => Math.Min(1f, remainingMs / (WindowSecs * 1000f));
}

/// <summary>
/// Default panel ordering: ascending icon id, clipped to the panel slot capacity.
/// </summary>
public static class StatusEffectOrdering
{
    /// <summary>
    /// The caller owns the buffer and its old contents are discarded; a negative capacity means no
    /// clipping.
    /// </summary>
    public static void OrderForDisplay(IEnumerable<StatusEffectSlot> effects, int capacity, List<StatusEffectSlot> buffer)
    {
        buffer.Clear();
        foreach (var effect in effects)
        {
            buffer.Add(effect);
        }

        // The sort is not stable, so effects sharing an icon id may swap places between calls.
        buffer.Sort((a, b) => a.IconId.CompareTo(b.IconId));
        if (capacity >= 0 && buffer.Count > capacity)
        {
            // Ordering before clipping keeps the lowest icon ids when there are more effects than
            // slots.
            buffer.RemoveRange(capacity, buffer.Count - capacity);
        }
    }
}

/*
 * Describes one tile animation cycle and compares it by interval and by tile IDs in order, so the
 * same IDs in a different order are unequal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Animation cycle across multiple separate tile IDs.
/// </summary>
public sealed record TileAnimation(IReadOnlyList<int> TileIds, int IntervalMs)
{
    public bool Equals(TileAnimation? other)
    {
        return other is not null
            && IntervalMs == other.IntervalMs
            && TileIds.SequenceEqual(other.TileIds);
    }

    public override int GetHashCode() => HashCode.Combine(IntervalMs, TileIds.Count);
}

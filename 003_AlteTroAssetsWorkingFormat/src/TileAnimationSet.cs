/*
 * Groups tile animations under a version number; equality needs the same version and equal
 * animations in the same order, each compared by TileAnimation's content equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// All tile-level animations across a map's tileset.
/// </summary>
public sealed record TileAnimationSet(int Version, IReadOnlyList<TileAnimation> Animations)
{
    public const int CurrentVersion = 2;

    public bool Equals(TileAnimationSet? other)
    {
        return other is not null
            && Version == other.Version
            && Animations.SequenceEqual(other.Animations);
    }

    public override int GetHashCode() => HashCode.Combine(Version, Animations.Count);
}

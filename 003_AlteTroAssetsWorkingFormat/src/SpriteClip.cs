using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Defines an animation clip as a named sequence of frame indexes with optional per-frame
/// durations.
/// </summary>
/// <param name="Name">Symbolic name of the clip.</param>
/// <param name="Direction">Which facing direction this clip is drawn in, or null when not set.</param>
/// <param name="Frames">Ordered frame indexes that make up this animation cycle.</param>
/// <param name="DurationsMs">Optional per-frame duration in ms.</param>
public sealed record SpriteClip(string Name, ClipDirection? Direction, IReadOnlyList<int> Frames, IReadOnlyList<int>? DurationsMs = null)
{
    /// <summary>
    /// The default record equality would compare the lists by reference, so frames and durations
    /// are compared element by element instead.
    /// </summary>
    public bool Equals(SpriteClip? other)
    {
        if (other is null || Name != other.Name || Direction != other.Direction || !Frames.SequenceEqual(other.Frames))
        {
            return false;
        }

        // A null duration list equals only null; an empty list does not match null.
        if (DurationsMs is null)
        {
            return other.DurationsMs is null;
        }

        return other.DurationsMs is not null && DurationsMs.SequenceEqual(other.DurationsMs);
    }

    /// <summary>
    /// Only the frame count is hashed, which stays consistent with content equality without walking
    /// the lists.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Name, Direction, Frames.Count);
}

/*
 * Holds one sprite piece's metadata with content-based equality: manifests match when scalar
 * fields, canvas and atlas sizes are equal and frame and clip lists hold equal items in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Working-format sprite metadata for a single sprite piece: its canvas, frames, clips and
/// optional atlas.
/// </summary>
public sealed record SpritePieceManifest(int Version, CanvasSize Canvas, bool Dyeable, BlendMode BlendMode, IReadOnlyList<SpriteFrame> Frames, IReadOnlyList<SpriteClip> Clips, AtlasSize? Atlas = null)
{
    public const int CurrentVersion = 2;

    public bool Equals(SpritePieceManifest? other)
    {
        return other is not null
            && Version == other.Version
            && Canvas == other.Canvas
            && Dyeable == other.Dyeable
            && BlendMode == other.BlendMode
            && Atlas == other.Atlas
            && Frames.SequenceEqual(other.Frames)
            && Clips.SequenceEqual(other.Clips);
    }

    /// <summary>
    /// Uses list counts, not contents, so equal manifests always hash alike; unequal ones may
    /// collide.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Version, Canvas, Dyeable, BlendMode, Atlas, Frames.Count, Clips.Count);
}

/*
 * Holds the mutable playback state of one effect: frame, elapsed time and blend mode, which can be
 * resolved after creation. Clone is a shallow memberwise copy.
 */
using AlteTro.Client.Core.Assets;

namespace AlteTro.Client.Core;

/// <summary>One playing spell/effect animation; FrameCount 0 means its metadata is not resolved yet.</summary>
public sealed class EffectAnimation
{
    public uint EffectId { get; init; }
    public required EffectAnchor Anchor { get; init; }
    public int FallbackTileX { get; init; }
    public int FallbackTileY { get; init; }
    public int FrameCount { get; set; }
    public int FrameIntervalMs { get; set; }
    public EffectBlendMode BlendMode { get; set; }
    public int CurrentFrame { get; set; }
    public float ElapsedMs { get; set; }

    public EffectAnimation Clone() => (EffectAnimation)MemberwiseClone();
}

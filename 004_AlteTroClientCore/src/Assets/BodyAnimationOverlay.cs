using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Assets;

/// <summary>
/// A short-lived animation overlay that plays over a character's idle stance, driven by the
/// body animation the server broadcast.
/// </summary>
public sealed class BodyAnimationOverlay
{
    /// <summary>The animation to play over the stance.</summary>
    public required BodyAnimationKind Kind { get; init; }

    /// <summary>The broadcast animation speed.</summary>
    public required uint Speed { get; init; }

    /// <summary>
    /// An explicit per-frame interval in milliseconds, for a clip whose timing is fixed instead
    /// of derived from <see cref="Speed"/>.
    /// </summary>
    public float? FrameIntervalMsOverride { get; init; }

    /// <summary>
    /// Additional runs of the clip's frames shown after the initial run. 0 (the default) plays
    /// the clip once and ends.
    /// </summary>
    public int Repeats { get; init; }

    /// <summary>
    /// The overlay clip's frame count, set when play starts. 0 until then.
    /// </summary>
    public int FrameCount { get; set; }

    /// <summary>Playhead: the overlay frame currently shown.</summary>
    public int CurrentFrame { get; set; }

    /// <summary>Milliseconds accumulated since the playhead last advanced a frame.</summary>
    public float ElapsedMs { get; set; }

    /// <summary>
    /// Total frame-intervals before the overlay ends: the initial run of
    /// <see cref="FrameCount"/> frames plus <see cref="Repeats"/> more.
    /// </summary>
    public int TotalSteps => FrameCount * (1 + Repeats);

    /// <summary>The overlay frame to display, wrapping back to the clip's start for a repeat.</summary>
    public int DisplayFrame =>
        FrameCount <= 0 ? CurrentFrame : CurrentFrame % FrameCount;

    /// <summary>
    /// Shallow copy, so playhead state can be advanced on the copy without touching the original;
    /// every member is a value type, so nothing is shared.
    /// </summary>
    public BodyAnimationOverlay Clone() => (BodyAnimationOverlay)MemberwiseClone();
}

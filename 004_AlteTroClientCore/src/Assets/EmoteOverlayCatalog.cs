using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Assets;

/// <summary>
/// Maps server-broadcast emote animations to either a run of overlay frames drawn above the
/// character or a body pose played on the character itself.
/// </summary>
public static class EmoteOverlayCatalog
{
    private const float DefaultDurationMs = 1500f;

    /// <summary>
    /// Relies on every emote sitting in one contiguous enum range from Smile to
    /// Confused; a value added outside that range is not treated as an emote.
    /// </summary>
    public static bool IsEmote(BodyAnimationType animation)
    {
        int value = (int)animation;
        return value >= (int)BodyAnimationType.Smile
            && value <= (int)BodyAnimationType.Confused;
    }

    /// <summary>
    /// Frame runs are laid out back to back, so each StartFrame equals the previous StartFrame plus
    /// its FrameCount.
    /// </summary>
    public static bool TryResolve(BodyAnimationType animation, out EmoteFrames frames)
    {
        frames = animation switch
        {
            BodyAnimationType.Ouch => new EmoteFrames(0, 1, DefaultDurationMs),
            BodyAnimationType.Cry => new EmoteFrames(1, 1, DefaultDurationMs),
            _ => default,
        };

        // Unmapped animations fall to default, whose FrameCount of 0 is what signals failure here.
        return frames.FrameCount > 0;
    }

    /// <summary>
    /// Only BlowKiss and Wave are posed; any other value yields default with a zero interval.
    /// </summary>
    public static bool TryResolvePose(BodyAnimationType animation, out EmotePose pose)
    {
        pose = animation switch
        {
            BodyAnimationType.BlowKiss => new EmotePose(BodyAnimationKind.BlowKiss, FrameIntervalMs: 1000f, Repeats: 0),
            BodyAnimationType.Wave => new EmotePose(BodyAnimationKind.Wave, FrameIntervalMs: 343.75f, Repeats: 1),
            _ => default,
        };

        // A zero FrameIntervalMs marks the default pose, so every mapped pose needs a positive
        // interval.
        return pose.FrameIntervalMs > 0f;
    }

    public readonly record struct EmoteFrames(int StartFrame, int FrameCount, float DurationMs);

    public readonly record struct EmotePose(BodyAnimationKind Kind, float FrameIntervalMs, int Repeats);
}

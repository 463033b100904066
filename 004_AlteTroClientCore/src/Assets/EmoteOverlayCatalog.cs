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
    /// Relies on every emote sitting in one contiguous enum range from Ouch to
    /// MedievalCrazierGiggle3; a value added outside that range is not treated as an emote.
    /// </summary>
    public static bool IsEmote(BodyAnimationType animation)
    {
        int value = (int)animation;
        return value >= (int)BodyAnimationType.Ouch
            && value <= (int)BodyAnimationType.MedievalCrazierGiggle3;
    }

    /// <summary>
    /// Frame runs are laid out back to back, so each StartFrame equals the previous StartFrame plus
    /// its FrameCount (Baby 7+2 gives Stunned at 9).
    /// </summary>
    public static bool TryResolve(BodyAnimationType animation, out EmoteFrames frames)
    {
        frames = animation switch
        {
            BodyAnimationType.Ouch => new EmoteFrames(0, 1, DefaultDurationMs),
            BodyAnimationType.Cry => new EmoteFrames(1, 1, DefaultDurationMs),
            BodyAnimationType.SilverTongue => new EmoteFrames(2, 1, DefaultDurationMs),
            BodyAnimationType.DiabolicalTongue => new EmoteFrames(3, 1, DefaultDurationMs),
            BodyAnimationType.Pardon => new EmoteFrames(4, 1, DefaultDurationMs),
            BodyAnimationType.You => new EmoteFrames(5, 1, DefaultDurationMs),
            BodyAnimationType.Mmm => new EmoteFrames(6, 1, DefaultDurationMs),
            BodyAnimationType.Baby => new EmoteFrames(7, 2, 2000f),
            BodyAnimationType.Stunned => new EmoteFrames(9, 2, 2000f),
            BodyAnimationType.VerySad => new EmoteFrames(11, 1, DefaultDurationMs),
            BodyAnimationType.MedievalJoke => new EmoteFrames(12, 1, DefaultDurationMs),
            BodyAnimationType.Notice => new EmoteFrames(13, 1, DefaultDurationMs),
            BodyAnimationType.Sing => new EmoteFrames(14, 1, DefaultDurationMs),
            BodyAnimationType.Sleep => new EmoteFrames(15, 3, DefaultDurationMs),
            BodyAnimationType.Question => new EmoteFrames(18, 1, DefaultDurationMs),
            BodyAnimationType.QuietLaugh => new EmoteFrames(19, 1, DefaultDurationMs),
            BodyAnimationType.MedievalHeroLaugh => new EmoteFrames(20, 1, DefaultDurationMs),
            BodyAnimationType.ComeHither => new EmoteFrames(21, 1, DefaultDurationMs),
            BodyAnimationType.Kiss => new EmoteFrames(22, 1, DefaultDurationMs),
            BodyAnimationType.Bum => new EmoteFrames(23, 1, DefaultDurationMs),
            BodyAnimationType.MedievalTaunt => new EmoteFrames(24, 1, DefaultDurationMs),
            BodyAnimationType.Mouse => new EmoteFrames(25, 1, DefaultDurationMs),
            BodyAnimationType.Black => new EmoteFrames(26, 1, DefaultDurationMs),
            BodyAnimationType.Monkey => new EmoteFrames(27, 1, DefaultDurationMs),
            BodyAnimationType.MedievalcrazyGiggle => new EmoteFrames(28, 1, DefaultDurationMs),
            BodyAnimationType.EvilGrin => new EmoteFrames(29, 1, DefaultDurationMs),
            BodyAnimationType.HumiliationGrin => new EmoteFrames(30, 1, DefaultDurationMs),
            BodyAnimationType.SarcasticGrin => new EmoteFrames(31, 1, DefaultDurationMs),
            BodyAnimationType.MedievalCrazierGiggle => new EmoteFrames(32, 3, DefaultDurationMs),
            BodyAnimationType.MedievalCrazierGiggle2 => new EmoteFrames(35, 3, DefaultDurationMs),
            BodyAnimationType.MedievalCrazierGiggle3 => new EmoteFrames(38, 4, 2000f),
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

namespace AlteTro.Client.Core.Assets;

/// <summary>
/// A short-lived emote overlay drawn above a character.
/// </summary>
public sealed class EmoteOverlay
{
    /// <summary>
    /// First frame of this emote's run in the shared overlay frame sheet.
    /// </summary>
    public required int StartFrame { get; init; }
    /// <summary>
    /// Number of consecutive frames in the run, counted from StartFrame.
    /// </summary>
    public required int FrameCount { get; init; }
    /// <summary>
    /// Total time the overlay stays visible, in milliseconds.
    /// </summary>
    public required float DurationMs { get; init; }

    /// <summary>Overlay frame currently shown, relative to <see cref="StartFrame"/>.</summary>
    public required int CurrentFrame { get; set; }

    /// <summary>Milliseconds accumulated since <see cref="CurrentFrame"/> became visible.</summary>
    public float ElapsedMs { get; set; }

    /// <summary>
    /// Shallow copy, so playhead state can change independently of the original.
    /// </summary>
    public EmoteOverlay Clone() => (EmoteOverlay)MemberwiseClone();
}

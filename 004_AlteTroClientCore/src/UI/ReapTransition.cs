namespace AlteTro.Client.Core.UI;

/// <summary>What a grim reap's phase handoff permits, decided once at its boundary: whether
/// the frame loop runs, whether a wash is shown, whether the portrait colour is restored,
/// and whether the screen repaints.</summary>
public readonly record struct ReapTransition
{
    /// <summary>
    /// Every flag defaults to false, so default(ReapTransition) permits nothing until each
    /// allowance is set.
    /// </summary>
    public bool RunFrameLoop { get; init; }

    public bool ShowWash { get; init; }

    public bool RestorePortraitColour { get; init; }

    public bool Repaint { get; init; }
}

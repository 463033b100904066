namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// World-space layout constants for above-entity labels and bars.
/// </summary>
public static class OverheadLabelLayout
{
    public const int LabelWidth = 160;
    public const int NameBaselineBelowSpriteTop = 3;
    public const int ChantBaselineNudge = -5;

    /// <summary>
    /// Bar bottom edge in world Y, relative to the entity.
    /// </summary>
    public const int OverheadBarBottomWorldY = -70;

    /// <summary>
    /// Buffer-px height of the filled HP bar.
    /// </summary>
    public const int OverheadBarHeightScreenPx = 10;

    /// <summary>
    /// Buffer-px outline band above and below the HP bar.
    /// </summary>
    public const int OverheadBarrierRailBandScreenPx = 5;

    /// <summary>
    /// Camera zoom factor of the world view.
    /// </summary>
    public const int WorldCameraZoom = 2;

    /// <summary>Gap between the HP bar and the curse-meter glyph.</summary>
    public const int CurseMeterGapAboveBar = 2;

    /// <summary>
    /// Y where the curse-meter label's bottom edge sits so the meter floats just above
    /// the HP bar: the bar's bottom edge, 7.5 world units higher, plus
    /// <see cref="CurseMeterGapAboveBar"/>.
    /// </summary>
    public static float CurseMeterBottomY(float entityWorldY) =>
        entityWorldY + OverheadBarBottomWorldY - 7.5f - CurseMeterGapAboveBar;

    /// <summary>
    /// Baseline of the name label relative to the sprite's top edge.
    /// </summary>
    public static float NameBaselineY(float spriteTopY) =>
        spriteTopY + NameBaselineBelowSpriteTop;

    /// <summary>Baseline of a chant line, one line height below the name baseline plus the nudge.</summary>
    public static float ChantBaselineY(float spriteTopY, float lineHeight) =>
        spriteTopY + NameBaselineBelowSpriteTop + lineHeight + ChantBaselineNudge;

    /// <summary>
    /// Left edge of a <see cref="LabelWidth"/>-wide label centered on
    /// an entity whose world-space center is at <paramref name="centerX"/>.
    /// </summary>
    public static float LabelLeftX(float centerX) =>
        centerX - (LabelWidth / 2f);
}

namespace AlteTro.Client.Core.Assets;

/// <summary>How a sprite frame is placed horizontally onto a character.</summary>
public enum HorizontalShiftMode
{
    None,
    LayerPadded,
    BboxCentered,
    HandHeld,
    Aligned,
    SequenceOverride,
}

namespace AlteTro.Client.Core.UI;

/// <summary>
/// One map label rectangle in overlay-local coordinates.
/// </summary>
/// <param name="AnchorX">Overlay-local X of the anchor corner.</param>
/// <param name="AnchorY">Overlay-local Y of the anchor corner.</param>
/// <param name="Width">Measured label width in pixels.</param>
/// <param name="Height">Measured label height in pixels.</param>
public readonly record struct WorldMapLabelInput(float AnchorX, float AnchorY, float Width, float Height);

/// <summary>
/// Resolved world-map label draw position, top-left corner in overlay-local coordinates.
/// </summary>
/// <param name="X">Overlay-local X of the label's top-left corner.</param>
/// <param name="Y">Overlay-local Y of the label's top-left corner.</param>
public readonly record struct WorldMapLabelPlacement(float X, float Y);

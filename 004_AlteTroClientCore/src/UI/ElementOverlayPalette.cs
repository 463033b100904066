using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Shared palette decision for the "element wash" overlay painted onto
/// gameframe cells.  The renderer (Core has no renderer) only needs a color
/// to tint with; deciding WHICH cells and WHICH color lives here so the
/// shells agree.
/// </summary>
public static class ElementOverlayPalette
{
    /// <summary>
    /// The wash's blend weight (0 = no tint, 1 = flat color over the base
    /// cell).  One shared constant so the client shells read identically.
    /// </summary>
    public const float WashStrength = 0.22f;

    /// <summary>
    /// Whether a gameframe cell gets the element wash. No wire entity type
    /// is tinted, so this returns null: paint the cell flat (its base color).
    /// </summary>
    public static ElementRgb? ForEntity(EntityType type, DefenseElement? element) => null;

    /// <summary>
    /// The tint for a defense element, or null when the element is unset or not one of the six
    /// listed, so Neutral and any other value paint flat. This is also the null path ForEntity
    /// returns for posters without an element, and it is separate from ElementIndicator's badge
    /// colors.
    /// </summary>
    public static ElementRgb? ForElement(DefenseElement? element) =>
        element switch
        {
            DefenseElement.Fire => new ElementRgb(1.00f, 0.34f, 0.16f),
            DefenseElement.Water => new ElementRgb(0.28f, 0.66f, 1.00f),
            DefenseElement.Wind => new ElementRgb(1.00f, 0.88f, 0.26f),
            DefenseElement.Earth => new ElementRgb(0.34f, 0.94f, 0.40f),
            DefenseElement.Light => new ElementRgb(1.00f, 0.96f, 0.72f),
            DefenseElement.Dark => new ElementRgb(0.66f, 0.46f, 1.00f),
            _ => null,
        };
}

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// UI-framework-agnostic element marker styling.  Shells that show an
/// element glyph (item / card rows, deck badges, stat pips) paint it
/// differently (a swatch square vs. a glyph vs. a colored-text prefix), so
/// this exposes the shared <i>decision</i> — which element, what color,
/// what label — and leaves the drawing to each (Core has no renderer).
/// </summary>
public static class ElementIndicator
{
    /// <summary>
    /// The marker style for an element, or null when the element is unset or
    /// has no style.  Null never produces a marker, so callers can drop it
    /// straight into an optional slot.
    /// </summary>
    public static ElementBadgeStyle? ForElement(Element? element) =>
        element switch
        {
            Element.Fire => new ElementBadgeStyle("Fire", new ElementRgb(0.85f, 0.16f, 0.13f)),
            Element.Water => new ElementBadgeStyle("Water", new ElementRgb(0.20f, 0.40f, 0.95f)),
            Element.Wind => new ElementBadgeStyle("Wind", new ElementRgb(0.95f, 0.82f, 0.20f)),
            Element.Earth => new ElementBadgeStyle("Earth", new ElementRgb(0.22f, 0.72f, 0.30f)),
            Element.Light => new ElementBadgeStyle("Light", new ElementRgb(0.96f, 0.95f, 0.88f)),
            Element.Dark => new ElementBadgeStyle("Dark", new ElementRgb(0.42f, 0.36f, 0.58f)),
            Element.Neutral => new ElementBadgeStyle("Neutral", new ElementRgb(0.60f, 0.56f, 0.44f)),
            Element.Pure => new ElementBadgeStyle("Pure", new ElementRgb(0.76f, 0.64f, 0.39f)),
            _ => null,
        };
}

using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// The presentation rule for an aisling figure's layer run: the body layer
/// is mandatory, every other layer is optional and simply skipped when
/// its frame is unresolved. Pure and generic so the native (HdSprite) and
/// upscaled (Image) paths share one decision, and the rule is testable
/// without SDL.
/// </summary>
public static class AislingFigureDraw {
    /// <summary>
    /// Resolve a layer list through a probe that maps one layer to its
    /// sprite-or-<c>null</c>. All-or-nothing on the body layer: if a body
    /// layer does not resolve, or the run holds no body layer, the whole
    /// figure is unresolved; otherwise every resolved layer is returned,
    /// in order, with unresolved non-body layers omitted.
    /// </summary>
    public static IReadOnlyList<TSprite> Resolve<TSprite>(
        IReadOnlyList<AislingLayerSpec> layers,
        Func<AislingLayerSpec, TSprite?> probe) where TSprite : class {
        ArgumentNullException.ThrowIfNull(layers);
        ArgumentNullException.ThrowIfNull(probe);

        var sprites = new List<TSprite>(layers.Count);
        var sawBody = false;
        foreach (var layer in layers) {
            var sprite = probe(layer);
            // The body check runs before the null skip. A null body sprite aborts the whole
            // figure, while a null for any other layer only drops that layer.
            if (layer.Kind == AislingLayerKind.Body) {
                if (sprite is null) {
                    // Any body miss returns an empty run, even if later layers would resolve, so a
                    // figure is never drawn without its body.
                    return Array.Empty<TSprite>();
                }
                sawBody = true;
            }
            else if (sprite is null) {
                continue;
            }
            sprites.Add(sprite);
        }
        // A run with no body layer, such as an empty list, also yields nothing.
        return sawBody ? sprites : Array.Empty<TSprite>();
    }
}

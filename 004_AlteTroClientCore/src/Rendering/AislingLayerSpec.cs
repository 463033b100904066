using AlteTro.Client.Core.Assets;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// A figure layer source request: the sprite id to decode for the layer <paramref name="Kind"/>,
/// plus the dye index for the layer.
/// </summary>
/// <param name="Kind">Which figure layer this request decodes for.</param>
/// <param name="Layer">The matching <see cref="EquipmentLayer"/>, for provenance.</param>
/// <param name="SpriteId">The sprite id to read from the layer's archive.</param>
/// <param name="DyeColor">Dye index for the layer.</param>
public readonly record struct AislingLayerSpec(
    AislingLayerKind Kind,
    EquipmentLayer Layer,
    uint SpriteId,
    uint DyeColor);

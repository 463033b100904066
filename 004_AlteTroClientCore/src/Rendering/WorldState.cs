using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

public enum DrawableKind
{
    Aisling,
    LocalAisling,
    Creature,
    GroundItem,
    Money
}

/// <summary>
/// One drawn world entity. The trailing looks and animations default to null or zero, so a drawable
/// can leave out the ones it lacks; ItemColor passes unchanged into ItemIcon.
/// </summary>
public readonly record struct Drawable(
    DrawableKind Kind,
    uint Serial,
    int X,
    int Y,
    Direction Facing,
    string Name,
    EntityType Type,
    uint SpriteId,
    int ForegroundTileId,
    ForegroundSide ForegroundSide,
    Gender Gender = Gender.Female,
    AislingDisplay? AislingDisplay = null,
    BodyAnimationOverlay? ActiveBodyAnimation = null,
    EmoteOverlay? ActiveEmote = null,
    long AppearanceOrder = 0,
    EffectAnimation? GroundEffect = null,
    uint ItemColor = 0)
{
    // 'Type' is the server type discriminator; 'SpriteId' is the tile-art id
    // the sprite paths resolve.
    public SpriteRef ItemIcon => new()
    {
        Kind = SpriteKind.InventoryItem,
        Id = SpriteId,
        Color = ItemColor
    };
}

/*
 * Holds one renderable map entry as an immutable value. Its constructor fills every property at
 * once, and the trailing parameters are optional. ItemIcon turns SpriteId and ItemColor into an
 * item SpriteRef.
 */
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

public enum DrawableKind
{
    Aisling,
    Monster,
    Item,
    ForegroundTile,
    GroundEffect
}

/// <summary>
/// As a readonly record struct, two values are equal only when every property matches, and the init
/// setters let `with` produce adjusted copies.
/// </summary>
public readonly record struct Drawable
{
    /// <summary>
    /// Omitted trailing arguments leave Gender Female, the overlays and effect null, and the order
    /// and color zero.
    /// </summary>
    public Drawable(
        DrawableKind kind,
        uint serial,
        int x,
        int y,
        Direction facing,
        string? name,
        EntityType type,
        uint spriteId,
        int foregroundTileId,
        ForegroundSide foregroundSide,
        Gender gender = Gender.Female,
        AislingDisplay? aislingDisplay = null,
        BodyAnimationOverlay? activeBodyAnimation = null,
        EmoteOverlay? activeEmote = null,
        long appearanceOrder = 0,
        EffectAnimation? effectAnimation = null,
        uint itemColor = 0)
    {
        (Kind, Serial, X, Y, Facing, Name, Type, SpriteId) = (kind, serial, x, y, facing, name, type, spriteId);
        (ForegroundTileId, ForegroundSide, Gender, AislingDisplay) = (foregroundTileId, foregroundSide, gender, aislingDisplay);
        (ActiveBodyAnimation, ActiveEmote, AppearanceOrder, GroundEffect, ItemColor) =
            (activeBodyAnimation, activeEmote, appearanceOrder, effectAnimation, itemColor);
    }

    public DrawableKind Kind { get; init; }
    public uint Serial { get; init; }
    public int X { get; init; }
    public int Y { get; init; }
    public Direction Facing { get; init; }
    public string? Name { get; init; }
    public EntityType Type { get; init; }
    /// <summary>
    /// ItemIcon reads this as its Id whatever Kind is set.
    /// </summary>
    public uint SpriteId { get; init; }
    public int ForegroundTileId { get; init; }
    public ForegroundSide ForegroundSide { get; init; }
    public Gender Gender { get; init; }
    public AislingDisplay? AislingDisplay { get; init; }
    public BodyAnimationOverlay? ActiveBodyAnimation { get; init; }
    public EmoteOverlay? ActiveEmote { get; init; }
    public long AppearanceOrder { get; init; }
    /// <summary>
    /// Filled from the constructor's effectAnimation parameter.
    /// </summary>
    public EffectAnimation? GroundEffect { get; init; }
    /// <summary>
    /// Passed through as the Color of ItemIcon.
    /// </summary>
    public uint ItemColor { get; init; }

    // 'Type' is the server type discriminator; 'SpriteId' is the tile-art id
    // the sprite paths resolve.
    public SpriteRef ItemIcon => new()
    {
        Kind = SpriteKind.Item,
        Id = SpriteId,
        Color = ItemColor
    };
}

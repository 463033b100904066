/*
 * Defines the lookups the client uses for every art, map and audio asset, keyed by ids plus
 * gender, facing, layer or frame index where relevant. Everything is asynchronous and cancellable
 * except GetDyeRamp. The nullable return types mark the assets that may legitimately not exist.
 * The frame-count methods sit beside the matching frame getters for monster and body animations.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Assets;

/// <summary>Read access to the game's art, maps and audio; the asset archive reader implements it.</summary>
public interface IAssetProvider
{
    Task<Tile> GetTileAsync(int tileId, CancellationToken ct);
    Task<MapData> GetMapAsync(uint mapId, CancellationToken ct);
    /// <summary>
    /// walkPhase selects the walking frame for the given facing.
    /// </summary>
    Task<SpriteData> GetAislingBodyAsync(uint bodyId, Gender gender, Direction facing, int walkPhase, CancellationToken ct);
    Task<SpriteData?> GetEquipmentSpriteAsync(EquipmentLayer layer, uint spriteId, Gender gender, uint dyeColor, Direction facing, int walkPhase, CancellationToken ct);
    Task<Tile> GetForegroundTileAsync(int tileId, CancellationToken ct);
    /// <summary>
    /// The layer is part of the key, so the same tile id can have separate background and
    /// foreground animations.
    /// </summary>
    Task<TileAnimation?> GetTileAnimationAsync(int tileId, TileLayer layer, CancellationToken ct);
    Task<SpriteData> GetMonsterSpriteAsync(uint spriteId, MpfAnimationKind kind, int frameIndex, Direction direction, CancellationToken ct);
    Task<int> GetMonsterAnimationFrameCountAsync(uint spriteId, MpfAnimationKind kind, CancellationToken ct);
    Task<SpriteData> GetItemSpriteAsync(uint spriteId, uint dyeColor, CancellationToken ct);
    /// <summary>
    /// The only synchronous lookup; it returns null when no ramp exists for that dye colour.
    /// </summary>
    IReadOnlyList<byte>? GetDyeRamp(uint dyeColor);
    Task<SpriteData> GetSkillIconAsync(uint iconId, CancellationToken ct);
    Task<SpriteData> GetSpellIconAsync(uint iconId, CancellationToken ct);
    Task<SpriteData> GetLegendIconAsync(uint iconId, CancellationToken ct);
    Task<SpriteData> GetHudImageAsync(HudElement element, int theme, CancellationToken ct);
    Task<byte[]?> GetMusicAsync(uint trackId, CancellationToken ct);
    Task<byte[]?> GetSoundEffectAsync(uint soundId, CancellationToken ct);
    Task<EffectAnimationData?> GetEffectAsync(uint effectId, CancellationToken ct);
    /// <summary>
    /// Returns null rather than failing when the requested body, kind or frame has no image.
    /// </summary>
    Task<SpriteData?> GetAislingBodyAnimationFrameAsync(uint bodyId, Gender gender, BodyAnimationKind kind, Direction facing, int frameIndex, CancellationToken ct);
    Task<int> GetAislingBodyAnimationFrameCountAsync(uint bodyId, Gender gender, BodyAnimationKind kind, CancellationToken ct);
    Task<SpriteData?> GetEquipmentAnimationFrameAsync(EquipmentLayer layer, uint spriteId, Gender gender, uint dyeColor, BodyAnimationKind kind, Direction facing, int frameIndex, CancellationToken ct);
    Task<SpriteData?> GetEmoteOverlayFrameAsync(Gender gender, Direction facing, int frameIndex, CancellationToken ct);
}

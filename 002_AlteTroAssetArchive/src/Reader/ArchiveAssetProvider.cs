/*
 * Adapts an asset archive reader to the client's asset provider contract. Each Get method checks
 * cancellation once, validates its arguments, reads the matching archive entry and copies its
 * size, pixels and anchor into the client's sprite, tile, map or animation types. A
 * KeyNotFoundException from the archive becomes either an AssetNotFoundException or a null result,
 * depending on the method. Equipment and item sprites pass through a dye overlay that recolours
 * masked pixels from a dye color table; that table is loaded lazily, cached per provider and
 * guarded by a lock. Monster and body animation frame counts come from probing which frames exist,
 * and disposing the provider disposes the wrapped archive.
 */
using System.Collections.Concurrent;
using AlteTro.AssetArchive.Compile;
using AlteTro.AssetArchive.Format;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;
using TileLayer = AlteTro.Client.Core.Assets.TileLayer;

namespace AlteTro.AssetArchive.Reader;

/// <summary>
/// <see cref="IAssetProvider"/> implementation that serves assets from an asset archive.
/// </summary>
/// <remarks>
/// <para>
/// <b>Async-ness:</b> reads are effectively synchronous; the task returned by each
/// <c>Get*Async</c> method has already completed. The <c>Async</c> shape matches the
/// broader <see cref="IAssetProvider"/> contract.
/// </para>
/// </remarks>
public sealed class ArchiveAssetProvider : IAssetProvider, IDisposable
{
    /// <summary>
    /// Wrapped reader that every lookup goes through; Dispose disposes it, so the provider owns its
    /// lifetime.
    /// </summary>
    private readonly AssetArchiveReader _archive;
    /// <summary>
    /// Serialises the one-time dye table load so concurrent first callers do not each read the
    /// archive.
    /// </summary>
    private readonly object _dyeColorTableLock = new();
    /// <summary>
    /// Cached dye table; it is null both before loading and when the archive has no table, which is
    /// why a separate loaded flag is needed.
    /// </summary>
    private volatile DyeColorTablePayload? _dyeColorTable;
    /// <summary>
    /// Written only after _dyeColorTable is assigned, so a thread that reads true on the lock-free
    /// path also sees the cached table through the volatile ordering.
    /// </summary>
    private volatile bool _dyeColorTableLoaded;
    /// <summary>
    /// Upper bound for ContiguousFrames probing: a counted monster animation never exceeds 64
    /// frames, and probing makes at most 64 archive checks.
    /// </summary>
    private const int MaxMonsterAnimFrames = 64;

    public ArchiveAssetProvider(AssetArchiveReader archive)
    {
        _archive = archive;
    }

    /// <summary>
    /// Convenience: open an archive from disk and wrap it in a provider.
    /// </summary>
    public static ArchiveAssetProvider Open(string path)
        => new(AssetArchiveReader.Open(path));

    public Task<Tile> GetTileAsync(int tileId, CancellationToken ct)
    {
        // The token is not passed to the archive, so cancellation only takes effect before the
        // read starts.
        ct.ThrowIfCancellationRequested();
        // Tile id 0 and negative ids never reach the archive; Math.Max clamps the id reported in
        // the exception so the uint cast cannot wrap, e.g. -5 is reported as 0.
        if (tileId <= 0)
        {
            throw new AssetNotFoundException(AssetKind.Tile, (uint)Math.Max(tileId, 0));
        }
        try
        {
            RgbaImage image = _archive.GetBackgroundTile((uint)tileId);
            return Task.FromResult(new Tile(image.Width, image.Height, image.RgbaPixels));
        }
        catch (KeyNotFoundException)
        {
            // Turns the archive's missing-key signal into the provider's typed not-found error
            // carrying the asset kind.
            throw new AssetNotFoundException(AssetKind.Tile, (uint)tileId);
        }
    }

    public Task<MapData> GetMapAsync(uint mapId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            Map map = _archive.GetMap(mapId);
            // The tile count comes from map.Tiles.Length rather than Width * Height, and the five
            // arrays below share that indexing, so index i in each describes the same cell.
            int n = map.Tiles.Length;
            var bg = new ushort[n];
            var left = new ushort[n];
            var right = new ushort[n];
            var isWall = new bool[n];
            var isTransparent = new bool[n];
            for (int i = 0; i < n; i++)
            {
                MapTile tile = map.Tiles[i];
                bg[i] = tile.Background;
                left[i] = tile.LeftForeground;
                right[i] = tile.RightForeground;
                isWall[i] = tile.IsWall;
                isTransparent[i] = tile.IsTransparent;
            }
            // Lights and walls are copied field by field into client records; an empty source
            // array yields an empty result array.
            var lights = new MapLightSource[map.Lights.Length];
            for (int i = 0; i < lights.Length; i++)
            {
                MapLight l = map.Lights[i];
                lights[i] = new MapLightSource(
                    TileX: l.TileX,
                    TileY: l.TileY,
                    RadiusTiles: l.RadiusTiles,
                    ColorR: l.ColorR,
                    ColorG: l.ColorG,
                    ColorB: l.ColorB,
                    Intensity: l.Intensity,
                    Flicker: l.Flicker);
            }
            var walls = new MapWallSegment[map.Walls.Length];
            for (int i = 0; i < walls.Length; i++)
            {
                MapWall w = map.Walls[i];
                walls[i] = new MapWallSegment(
                    Ax: w.Ax, Ay: w.Ay, Bx: w.Bx, By: w.By);
            }
            // Lights and walls are attached through initialisers rather than the constructor,
            // which only takes size and per-tile arrays.
            return Task.FromResult(new MapData(map.Width, map.Height, bg, left, right, isWall, isTransparent)
            {
                Lights = lights,
                Walls = walls,
            });
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.Map, mapId);
        }
    }

    public Task<SpriteData> GetAislingBodyAsync(
        uint bodyId, Gender gender, Direction facing, int walkPhase, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Walk phases 0 through 4 are accepted; other values throw ArgumentOutOfRangeException
        // before any archive read, not AssetNotFoundException.
        if (walkPhase is < 0 or > 4)
        {
            throw new ArgumentOutOfRangeException(
                nameof(walkPhase),
                walkPhase,
                "walkPhase must be in [0, 4].");
        }
        // Every Gender value other than Female maps to Sex.Male.
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        try
        {
            AnchoredSprite sprite = _archive.GetAislingBody(bodyId, sex, facing, walkPhase);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.Aisling, bodyId);
        }
    }

    public Task<SpriteData?> GetEquipmentSpriteAsync(
        EquipmentLayer layer,
        uint spriteId,
        Gender gender,
        uint dyeColor,
        Direction facing,
        int walkPhase,
        CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        if (walkPhase is < 0 or > 4)
        {
            throw new ArgumentOutOfRangeException(
                nameof(walkPhase),
                walkPhase,
                "walkPhase must be in [0, 4].");
        }
        // Sprite id 0 short-circuits to null without an archive lookup.
        if (spriteId == 0)
        {
            return Task.FromResult<SpriteData?>(null);
        }
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        try
        {
            DyeableAnchoredSprite sprite = _archive.GetEquipmentSprite(layer, spriteId, sex, facing, walkPhase);
            // The dye pass runs after the read and may hand back the archive sprite's own pixel
            // array when nothing is recoloured.
            byte[] pixels = ApplyDyeOverlay(sprite, dyeColor);
            return Task.FromResult<SpriteData?>(new SpriteData(
                sprite.Width, sprite.Height, pixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            // Unlike the body lookup, a missing equipment frame yields null instead of throwing.
            return Task.FromResult<SpriteData?>(null);
        }
    }

    /// <summary>
    /// Recolours the dye-mask-painted pixels of <paramref name="sprite"/> from the dye color
    /// table entry for <paramref name="dyeColor"/>. A mask value <c>m</c> selects the RGB
    /// triple at entry index <c>m - 1</c>. Returns the sprite's own pixels unchanged when the
    /// dye is 0 or out of range, the sprite has no mask, or no table entry exists.
    /// </summary>
    private byte[] ApplyDyeOverlay(DyeableAnchoredSprite sprite, uint dyeColor)
    {
        if (dyeColor == 0 || sprite.DyeMask is null)
        {
            return sprite.RgbaPixels;
        }
        // Ids above 255 are rejected before the cast to int, which is the same limit GetDyeRamp
        // uses.
        if (dyeColor > byte.MaxValue)
        {
            return sprite.RgbaPixels;
        }
        DyeColorTablePayload? table = GetOrLoadDyeColorTable();
        if (table is null)
        {
            return sprite.RgbaPixels;
        }
        byte[]? ramp = table.TryGetEntry((int)dyeColor);
        if (ramp is null)
        {
            return sprite.RgbaPixels;
        }
        // Cloned so recolouring never writes into sprite.RgbaPixels; only the early-return paths
        // hand out that array itself.
        byte[] pixels = (byte[])sprite.RgbaPixels.Clone();
        byte[] mask = sprite.DyeMask;
        // The mask holds one byte per pixel, and pixel i occupies RGBA bytes 4i to 4i+3; only R, G
        // and B are replaced, so alpha is kept.
        for (int i = 0; i < mask.Length; i++)
        {
            byte slot = mask[i];
            if (slot == 0)
            {
                continue;
            }
            // Example: slot 3 gives rampOffset 6 and reads ramp[6..8]; with a 6-byte ramp (two
            // triples), 6 + 2 >= 6, so that pixel keeps its original colour.
            int rampOffset = (slot - 1) * 3;
            if (rampOffset + 2 >= ramp.Length)
            {
                continue;
            }
            int pixelOffset = i * 4;
            pixels[pixelOffset] = ramp[rampOffset];
            pixels[pixelOffset + 1] = ramp[rampOffset + 1];
            pixels[pixelOffset + 2] = ramp[rampOffset + 2];
        }
        return pixels;
    }

    /// <summary>
    /// True iff the loaded archive shipped a dye color table.
    /// </summary>
    internal bool HasDyeColorTable => GetOrLoadDyeColorTable() is not null;

    /// <summary>
    /// The client dye ramp for a dye id as packed RGB triples, with trailing black padding
    /// trimmed. Returns <c>null</c> when no dye-color table is loaded,
    /// <paramref name="dyeColor"/> is out of range, or the table has no entry for it.
    ///
    /// The returned array is a fresh copy and safe to mutate.
    /// </summary>
    public IReadOnlyList<byte>? GetDyeRamp(uint dyeColor)
    {
        // Ids above 255 return null before the int cast, matching the bound in ApplyDyeOverlay.
        if (dyeColor > byte.MaxValue)
        {
            return null;
        }
        // The null-conditional chain folds a missing table and a missing entry into the same null
        // result.
        byte[]? packed = GetOrLoadDyeColorTable()?.TryGetEntry((int)dyeColor);
        return packed is not null ? TrimRampPadding(packed) : null;
    }

    /// <summary>
    /// Strips every trailing black (R=G=B=0) RGB triple, returning <c>packed[0, 3 * len)</c>
    /// as a fresh array. The leading triple is never trimmed.
    /// </summary>
    private static byte[] TrimRampPadding(byte[] packed)
    {
        // Integer division drops any bytes beyond the last full triple. Example: [10,20,30, 0,0,0,
        // 0,0,0] gives len 3, then 2, then 1; the loop stops at len 1, so 3 bytes are returned.
        // Input shorter than 3 bytes gives len 0 and an empty array.
        int len = packed.Length / 3;
        while (len > 1
            && packed[(len - 1) * 3] == 0
            && packed[((len - 1) * 3) + 1] == 0
            && packed[((len - 1) * 3) + 2] == 0)
        {
            len--;
        }
        // ToArray makes the copy the summary promises, so callers never alias the table's entry.
        return packed.AsSpan(0, len * 3).ToArray();
    }

    /// <summary>
    /// Load the dye color table once per provider instance and cache the result. The lookup
    /// runs synchronously inside <see cref="GetEquipmentSpriteAsync"/>, so caching avoids a
    /// per-sprite TOC walk and a per-sprite decompress.
    /// </summary>
    private DyeColorTablePayload? GetOrLoadDyeColorTable()
    {
        // Lock-free fast path once the first load has finished, including when it found no table.
        if (_dyeColorTableLoaded)
        {
            return _dyeColorTable;
        }
        lock (_dyeColorTableLock)
        {
            // Re-checked under the lock because another thread may have finished loading while
            // this one waited.
            if (_dyeColorTableLoaded)
            {
                return _dyeColorTable;
            }
            // A missing table is cached as null so later calls do not query the archive again. If
            // GetDyeColorTable throws, the flag stays false and the next call retries.
            _dyeColorTable = _archive.HasDyeColorTable()
                ? _archive.GetDyeColorTable()
                : null;
            // Set after the table assignment so the unlocked check at the top never sees true with
            // a stale table.
            _dyeColorTableLoaded = true;
            return _dyeColorTable;
        }
    }

    /// <summary>
    /// Skill, spell and legend icons all follow this pattern: read an anchored sprite and throw
    /// AssetNotFoundException with the matching kind when the key is missing.
    /// </summary>
    public Task<SpriteData> GetSkillIconAsync(uint iconId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            AnchoredSprite sprite = _archive.GetSkillIcon(iconId);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.SkillIcon, iconId);
        }
    }

    /// <summary>
    /// Same shape as the skill icon lookup, differing only in the archive call and the reported
    /// kind.
    /// </summary>
    public Task<SpriteData> GetSpellIconAsync(uint iconId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            AnchoredSprite sprite = _archive.GetSpellIcon(iconId);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.SpellIcon, iconId);
        }
    }

    /// <summary>
    /// Same shape as the skill icon lookup, using the legend icon table.
    /// </summary>
    public Task<SpriteData> GetLegendIconAsync(uint iconId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            AnchoredSprite sprite = _archive.GetLegendIcon(iconId);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.LegendIcon, iconId);
        }
    }

    public Task<SpriteData> GetHudImageAsync(HudElement element, int theme, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Theme is a single byte; 0 or an out-of-range theme is reported as not found.
        if (theme is < 1 or > byte.MaxValue)
        {
            throw new AssetNotFoundException(AssetKind.Hud, (uint)element);
        }
        try
        {
            // The byte cast cannot truncate here because the range check above limits theme to 1
            // to 255.
            RgbaImage image = _archive.GetHud(element, (byte)theme);
            // HUD images carry no anchor, so the anchor is reported as 0, 0.
            return Task.FromResult(new SpriteData(image.Width, image.Height, image.RgbaPixels, 0, 0));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.Hud, (uint)element);
        }
    }

    public Task<Tile> GetForegroundTileAsync(int tileId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Same id validation as background tiles; the foreground payload also carries ScreenBlend,
        // which is passed through to Tile.
        if (tileId <= 0)
        {
            throw new AssetNotFoundException(AssetKind.MapForegroundTile, (uint)Math.Max(tileId, 0));
        }
        try
        {
            ForegroundTilePayload payload = _archive.GetForegroundTile((uint)tileId);
            return Task.FromResult(new Tile(
                payload.Image.Width,
                payload.Image.Height,
                payload.Image.RgbaPixels,
                payload.ScreenBlend));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.MapForegroundTile, (uint)tileId);
        }
    }

    public Task<SpriteData> GetMonsterSpriteAsync(
        uint spriteId,
        MpfAnimationKind kind,
        int frameIndex,
        Direction direction,
        CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // A negative frame is an argument error, while a frame past the end surfaces as
        // AssetNotFoundException from the archive.
        if (frameIndex < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(frameIndex));
        }
        try
        {
            // MapKind throws for unknown kinds, and that exception is not caught by the
            // KeyNotFoundException handler.
            AnchoredSprite sprite = _archive.GetMonsterSprite(spriteId, MapKind(kind), frameIndex, direction);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.Monster, spriteId);
        }
    }

    public Task<int> GetMonsterAnimationFrameCountAsync(
        uint spriteId,
        MpfAnimationKind kind,
        CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // A sprite without monster metadata is not in the archive.
        if (!_archive.ContainsKey(AssetKey.MonsterMeta(spriteId)))
        {
            throw new AssetNotFoundException(AssetKind.Monster, spriteId);
        }
        // The walk count comes from stored metadata instead of frame probing.
        if (kind == MpfAnimationKind.Walking)
        {
            return Task.FromResult(_archive.GetMonsterMeta(spriteId).WalkFrameCount);
        }
        MonsterAnim anim = MapKind(kind);
        if (kind == MpfAnimationKind.Standing)
        {
            // Standing frames may differ per facing, so report the count every direction
            // can serve: the minimum over all of them.
            int minFrames = int.MaxValue;
            foreach (Direction direction in Compile.EquipmentSpriteCompiler.AllDirections)
            {
                // Example: East with 4 frames and North with 3 gives 3; any facing with no frame 0
                // makes the result 0.
                minFrames = Math.Min(minFrames, ContiguousFrames(spriteId, anim, direction));
            }
            return Task.FromResult(minFrames);
        }
        // Attack animations: the east-facing count.
        return Task.FromResult(ContiguousFrames(spriteId, anim, Direction.East));
    }

    // Walk-until-absent: counts the contiguous prefix of present frames for one facing,
    // capped at MaxMonsterAnimFrames.
    private int ContiguousFrames(uint spriteId, MonsterAnim anim, Direction facing)
    {
        // Probing stops at the first gap: if frames 0, 1 and 3 exist, the count is 2.
        int count = 0;
        while (count < MaxMonsterAnimFrames
            && _archive.ContainsMonsterSprite(spriteId, anim, count, facing))
        {
            count++;
        }
        return count;
    }

    public Task<SpriteData> GetItemSpriteAsync(uint spriteId, uint dyeColor, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Item id 0 throws not-found, unlike equipment, where id 0 returns null.
        if (spriteId == 0)
        {
            throw new AssetNotFoundException(AssetKind.Item, spriteId);
        }
        try
        {
            DyeableAnchoredSprite sprite = _archive.GetItemSprite(spriteId);
            // Items go through the same dye overlay as equipment, so dye 0 or a sprite without a
            // mask returns the stored pixels.
            byte[] pixels = ApplyDyeOverlay(sprite, dyeColor);
            return Task.FromResult(new SpriteData(
                sprite.Width, sprite.Height, pixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            throw new AssetNotFoundException(AssetKind.Item, spriteId);
        }
    }

    public Task<TileAnimation?> GetTileAnimationAsync(int tileId, TileLayer layer, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Non-positive ids mean no animation and return null without an archive lookup.
        if (tileId <= 0)
        {
            return Task.FromResult<TileAnimation?>(null);
        }
        // The client TileLayer, aliased at the top of the file, is translated to the archive's own
        // enum; an unknown value throws rather than returning null.
        Format.TileLayer formatLayer = layer switch
        {
            TileLayer.Background => Format.TileLayer.Background,
            TileLayer.Foreground => Format.TileLayer.Foreground,
            _ => throw new ArgumentOutOfRangeException(nameof(layer)),
        };
        try
        {
            TileAnimationPayload payload = _archive.GetTileAnimation((uint)tileId, formatLayer);
            return Task.FromResult<TileAnimation?>(new TileAnimation(
                payload.FrameTileIds,
                TimeSpan.FromMilliseconds(payload.FrameDurationMs)));
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<TileAnimation?>(null);
        }
    }

    public Task<byte[]?> GetMusicAsync(uint trackId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            // The stored MP3 bytes are returned as-is, and a missing track yields null.
            return Task.FromResult<byte[]?>(_archive.GetMusic(trackId).Mp3Bytes);
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<byte[]?>(null);
        }
    }

    public Task<byte[]?> GetSoundEffectAsync(uint soundId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            // Same null-on-missing behaviour as music.
            return Task.FromResult<byte[]?>(_archive.GetSoundEffect(soundId).Mp3Bytes);
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<byte[]?>(null);
        }
    }

    public Task<EffectAnimationData?> GetEffectAsync(uint effectId, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        try
        {
            EffectPayload payload = _archive.GetEffect(effectId);
            var frames = new EffectFrame[payload.Frames.Length];
            for (int i = 0; i < payload.Frames.Length; i++)
            {
                EffectFramePayload src = payload.Frames[i];
                // Frame centre coordinates are passed through as the client frame's centre.
                frames[i] = new EffectFrame(src.Width, src.Height, src.RgbaPixels, src.CenterX, src.CenterY);
            }
            // A numeric cast, so the payload's stored blend value carries through unchanged.
            EffectBlendMode blend = (EffectBlendMode)payload.BlendMode;
            return Task.FromResult<EffectAnimationData?>(new EffectAnimationData(
                frames,
                payload.FrameIntervalMs,
                blend));
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<EffectAnimationData?>(null);
        }
    }

    public Task<SpriteData?> GetAislingBodyAnimationFrameAsync(
        uint bodyId, Gender gender, BodyAnimationKind kind,
        Direction facing, int frameIndex, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        // Unlike monster frames, a negative body frame index returns null instead of throwing.
        if (frameIndex < 0)
        {
            return Task.FromResult<SpriteData?>(null);
        }
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        // MapAnim never throws: kinds it does not list fall back to Assail.
        BodyAnim anim = MapAnim(kind);
        try
        {
            AnchoredSprite sprite = _archive.GetAislingBodyAnimation(bodyId, sex, anim, facing, frameIndex);
            return Task.FromResult<SpriteData?>(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<SpriteData?>(null);
        }
    }

    public Task<SpriteData?> GetEquipmentAnimationFrameAsync(
        EquipmentLayer layer, uint spriteId, Gender gender, uint dyeColor,
        BodyAnimationKind kind, Direction facing, int frameIndex, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        if (frameIndex < 0)
        {
            return Task.FromResult<SpriteData?>(null);
        }
        // Id 0 returns null with no archive read, matching the non-animated equipment lookup.
        if (spriteId == 0)
        {
            return Task.FromResult<SpriteData?>(null);
        }
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        BodyAnim anim = MapAnim(kind);
        try
        {
            DyeableAnchoredSprite sprite = _archive.GetEquipmentAnimation(
                layer, spriteId, sex, anim, facing, frameIndex);
            byte[] pixels = ApplyDyeOverlay(sprite, dyeColor);
            return Task.FromResult<SpriteData?>(new SpriteData(
                sprite.Width, sprite.Height, pixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<SpriteData?>(null);
        }
    }

    public Task<SpriteData?> GetEmoteOverlayFrameAsync(
        Gender gender, Direction facing, int frameIndex, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        if (frameIndex < 0)
        {
            return Task.FromResult<SpriteData?>(null);
        }
        // Only the East and West facings carry emote overlay frames.
        if (facing is not (Direction.East or Direction.West))
        {
            return Task.FromResult<SpriteData?>(null);
        }
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        try
        {
            // The frame index doubles as the emote overlay key; the uint cast is safe after the
            // negative check.
            AnchoredSprite sprite = _archive.GetEmoteOverlay((uint)frameIndex, sex, facing);
            return Task.FromResult<SpriteData?>(new SpriteData(
                sprite.Width, sprite.Height, sprite.RgbaPixels, sprite.AnchorX, sprite.AnchorY));
        }
        catch (KeyNotFoundException)
        {
            return Task.FromResult<SpriteData?>(null);
        }
    }

    public Task<int> GetAislingBodyAnimationFrameCountAsync(
        uint bodyId, Gender gender, BodyAnimationKind kind, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();
        BodyAnim anim = MapAnim(kind);
        // The frame count comes from a fixed catalog, not the archive. The archive is only asked
        // whether frame 0 facing East exists. Example: a catalog count of 4 is returned as 4 if
        // that frame exists and as 0 if it does not; other frames are not checked.
        int count = Compile.BodyAnimationCatalog.FramesPerDirection(anim);
        if (count == 0)
        {
            return Task.FromResult(0);
        }
        Sex sex = gender == Gender.Female ? Sex.Female : Sex.Male;
        if (!_archive.ContainsAislingBodyAnimation(bodyId, sex, anim, Direction.East, 0))
        {
            return Task.FromResult(0);
        }
        return Task.FromResult(count);
    }

    /// <summary>
    /// Unlisted kinds map to Assail instead of throwing, unlike MapKind below.
    /// </summary>
    private static BodyAnim MapAnim(BodyAnimationKind kind) => kind switch
    {
        BodyAnimationKind.Assail => BodyAnim.Assail,
        BodyAnimationKind.WizardCast => BodyAnim.WizardCast,
        BodyAnimationKind.PriestCast => BodyAnim.PriestCast,
        BodyAnimationKind.PlayNotes => BodyAnim.PlayNotes,
        BodyAnimationKind.HandsUp => BodyAnim.HandsUp,
        BodyAnimationKind.TwoHandAtk => BodyAnim.TwoHandAtk,
        BodyAnimationKind.JumpAttack => BodyAnim.JumpAttack,
        BodyAnimationKind.Swipe => BodyAnim.Swipe,
        BodyAnimationKind.HeavySwipe => BodyAnim.HeavySwipe,
        BodyAnimationKind.Jump => BodyAnim.Jump,
        BodyAnimationKind.Kick => BodyAnim.Kick,
        BodyAnimationKind.Punch => BodyAnim.Punch,
        BodyAnimationKind.RoundHouseKick => BodyAnim.RoundHouseKick,
        BodyAnimationKind.Stab => BodyAnim.Stab,
        BodyAnimationKind.DoubleStab => BodyAnim.DoubleStab,
        BodyAnimationKind.BowShot => BodyAnim.BowShot,
        BodyAnimationKind.HeavyBowShot => BodyAnim.HeavyBowShot,
        BodyAnimationKind.LongBowShot => BodyAnim.LongBowShot,
        BodyAnimationKind.Summon => BodyAnim.Summon,
        BodyAnimationKind.BlowKiss => BodyAnim.BlowKiss,
        BodyAnimationKind.Wave => BodyAnim.Wave,
        _ => BodyAnim.Assail,
    };

    /// <summary>
    /// Unknown kinds throw ArgumentOutOfRangeException, which GetMonsterSpriteAsync and the frame
    /// count method let propagate.
    /// </summary>
    private static MonsterAnim MapKind(MpfAnimationKind kind) => kind switch
    {
        MpfAnimationKind.Standing => MonsterAnim.Standing,
        MpfAnimationKind.Walking => MonsterAnim.Walking,
        MpfAnimationKind.Attack => MonsterAnim.Attack,
        MpfAnimationKind.Attack2 => MonsterAnim.Attack2,
        MpfAnimationKind.Attack3 => MonsterAnim.Attack3,
        _ => throw new ArgumentOutOfRangeException(nameof(kind), kind, "Unknown MpfAnimationKind"),
    };

    public void Dispose()
    {
        // Disposes the wrapped reader, so every later Get call goes to a disposed archive.
        _archive.Dispose();
    }
}

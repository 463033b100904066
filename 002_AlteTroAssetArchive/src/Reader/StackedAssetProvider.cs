/*
 * Presents several asset archives as one asset source in which earlier archives shadow later ones.
 * Each archive is held twice at the same index: as a raw reader used for key checks, blob reads
 * and key listing, and as an ArchiveAssetProvider that serves decoded assets. Decoded lookups go
 * through one of three helpers that walk the layers in order and differ in what counts as a miss:
 * an AssetNotFoundException, a null result, or a count that is not positive. Open builds the stack
 * from file paths and returns a plain single-archive provider when only one path is given.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.AssetArchive.Format;
using AlteTro.Client.Core.Assets;
using TileLayer = AlteTro.Client.Core.Assets.TileLayer;

namespace AlteTro.AssetArchive.Reader;

/// <summary>
/// Layers several <see cref="AssetArchiveReader"/>s into one provider, first match wins.
/// </summary>
public sealed class StackedAssetProvider : IAssetProvider, System.IDisposable
{
    /// <summary>
    /// Priority order: index 0 is consulted first. The list is stored as passed in, not copied.
    /// </summary>
    private readonly IReadOnlyList<AssetArchiveReader> _readers;
    /// <summary>
    /// Same length and order as _readers. Entry i wraps reader i, so both lists describe the same
    /// stack.
    /// </summary>
    private readonly IReadOnlyList<ArchiveAssetProvider> _layers;

    public StackedAssetProvider(IReadOnlyList<AssetArchiveReader> readers)
    {
        // An empty stack is rejected here, which is what keeps the fallback at the end of
        // ResolveOrThrowAsync out of reach.
        if (readers == null || readers.Count == 0)
        {
            throw new System.ArgumentException("A stack needs at least one archive.", nameof(readers));
        }

        _readers = readers;
        var layers = new ArchiveAssetProvider[readers.Count];
        for (var i = 0; i < readers.Count; i++)
        {
            layers[i] = new ArchiveAssetProvider(readers[i]);
        }
        _layers = layers;
    }

    public static IAssetProvider Open(IReadOnlyList<string> archivePaths)
    {
        if (archivePaths == null || archivePaths.Count == 0)
        {
            throw new System.ArgumentException("Need at least one archive path.", nameof(archivePaths));
        }

        // One path needs no layering, so the single-archive provider is returned directly and the
        // result is not a StackedAssetProvider.
        if (archivePaths.Count == 1)
        {
            return ArchiveAssetProvider.Open(archivePaths[0]);
        }

        var readers = new AssetArchiveReader[archivePaths.Count];
        try
        {
            for (var i = 0; i < archivePaths.Count; i++)
            {
                readers[i] = AssetArchiveReader.Open(archivePaths[i]);
            }
        }
        catch
        {
            // If opening path k fails, slots 0 to k-1 hold open readers and the rest are still
            // null, hence the null-conditional dispose. The bare throw then rethrows the original
            // exception.
            foreach (var reader in readers)
            {
                reader?.Dispose();
            }
            throw;
        }

        return new StackedAssetProvider(readers);
    }

    public bool ContainsKey(AssetKey key)
    {
        foreach (var reader in _readers)
        {
            if (reader.ContainsKey(key))
            {
                return true;
            }
        }
        return false;
    }

    public byte[] GetBlob(AssetKey key)
    {
        foreach (var reader in _readers)
        {
            // Checking the key first lets GetBlob reach a lower layer instead of failing on the
            // first archive that lacks the asset.
            if (reader.ContainsKey(key))
            {
                return reader.GetBlob(key);
            }
        }
        // Reached only when every layer reports the key absent.
        throw new KeyNotFoundException($"Asset {key} not present in any stacked archive.");
    }

    /// <summary>
    /// Lazy: each enumeration walks the layers again with a fresh set, so nothing is cached between
    /// calls.
    /// </summary>
    public IEnumerable<AssetKey> Keys => UnionKeys(_readers.Select(r => r.Keys));

    /// <summary>Keys of one family across all layers, without duplicates.</summary>
    public IEnumerable<AssetKey> KeysOfFamily(AssetFamily family) =>
        UnionKeys(_readers.Select(r => r.KeysOfFamily(family)));

    private static IEnumerable<AssetKey> UnionKeys(IEnumerable<IEnumerable<AssetKey>> perLayer)
    {
        // Keeps first occurrences only, in layer order. Layer 0 with A, B and layer 1 with B, C
        // yield A, B, C.
        var seen = new HashSet<AssetKey>();
        foreach (var keys in perLayer)
        {
            foreach (var key in keys)
            {
                if (seen.Add(key))
                {
                    yield return key;
                }
            }
        }
    }

    /// <summary>
    /// These lookups fall through to the next layer only on AssetNotFoundException. Any other
    /// exception from a layer reaches the caller at once.
    /// </summary>
    public Task<Tile> GetTileAsync(int tileId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetTileAsync(tileId, ct));

    public Task<MapData> GetMapAsync(uint mapId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetMapAsync(mapId, ct));

    public Task<SpriteData> GetAislingBodyAsync(
        uint bodyId,
        Networking.Protocol.Gender gender,
        Networking.Protocol.Direction facing,
        int walkPhase,
        CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetAislingBodyAsync(bodyId, gender, facing, walkPhase, ct));

    /// <summary>
    /// Falls through on a null sprite, so when no layer has it the task completes with null rather
    /// than throwing.
    /// </summary>
    public Task<SpriteData> GetEquipmentSpriteAsync(
        EquipmentLayer layer,
        uint spriteId,
        Networking.Protocol.Gender gender,
        uint dyeColor,
        Networking.Protocol.Direction facing,
        int walkPhase,
        CancellationToken ct) =>
        ResolveFirstNonNullAsync(
            p => p.GetEquipmentSpriteAsync(layer, spriteId, gender, dyeColor, facing, walkPhase, ct));

    public Task<Tile> GetForegroundTileAsync(int tileId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetForegroundTileAsync(tileId, ct));

    public Task<TileAnimation> GetTileAnimationAsync(int tileId, TileLayer layer, CancellationToken ct) =>
        ResolveFirstNonNullAsync(p => p.GetTileAnimationAsync(tileId, layer, ct));

    public Task<SpriteData> GetMonsterSpriteAsync(
        uint spriteId,
        MpfAnimationKind kind,
        int frameIndex,
        Networking.Protocol.Direction direction,
        CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetMonsterSpriteAsync(spriteId, kind, frameIndex, direction, ct));

    public Task<int> GetMonsterAnimationFrameCountAsync(uint spriteId, MpfAnimationKind kind, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetMonsterAnimationFrameCountAsync(spriteId, kind, ct));

    public Task<SpriteData> GetItemSpriteAsync(uint spriteId, uint dyeColor, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetItemSpriteAsync(spriteId, dyeColor, ct));

    public IReadOnlyList<byte>? GetDyeRamp(uint dyeColor)
    {
        // The first layer that has a dye color table decides, even if its ramp for this color is
        // null, and later layers are not asked. Null comes back from the loop's end only when no
        // layer has a table.
        foreach (var layer in _layers)
        {
            if (layer.HasDyeColorTable)
            {
                return layer.GetDyeRamp(dyeColor);
            }
        }
        return null;
    }

    public Task<SpriteData> GetSkillIconAsync(uint iconId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetSkillIconAsync(iconId, ct));

    public Task<SpriteData> GetSpellIconAsync(uint iconId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetSpellIconAsync(iconId, ct));

    public Task<SpriteData> GetLegendIconAsync(uint iconId, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetLegendIconAsync(iconId, ct));

    public Task<SpriteData> GetHudImageAsync(HudElement element, int theme, CancellationToken ct) =>
        ResolveOrThrowAsync(p => p.GetHudImageAsync(element, theme, ct));
    /// <summary>
    /// Music, sound effects and effects follow the same null fall-through and yield null when
    /// absent from every layer.
    /// </summary>
    public Task<byte[]?> GetMusicAsync(uint trackId, CancellationToken ct) =>
        ResolveFirstNonNullAsync(p => p.GetMusicAsync(trackId, ct));

    public Task<byte[]?> GetSoundEffectAsync(uint soundId, CancellationToken ct) =>
        ResolveFirstNonNullAsync(p => p.GetSoundEffectAsync(soundId, ct));

    public Task<EffectAnimationData?> GetEffectAsync(uint effectId, CancellationToken ct) =>
        ResolveFirstNonNullAsync(p => p.GetEffectAsync(effectId, ct));

    public Task<SpriteData> GetAislingBodyAnimationFrameAsync(
        uint bodyId,
        Networking.Protocol.Gender gender,
        BodyAnimationKind kind,
        Networking.Protocol.Direction facing,
        int frameIndex,
        CancellationToken ct) =>
        ResolveFirstNonNullAsync(p =>
            p.GetAislingBodyAnimationFrameAsync(bodyId, gender, kind, facing, frameIndex, ct));

    /// <summary>
    /// A count of zero from one layer moves on to the next instead of being returned as the answer.
    /// </summary>
    public Task<int> GetAislingBodyAnimationFrameCountAsync(
        uint bodyId,
        Networking.Protocol.Gender gender,
        BodyAnimationKind kind,
        CancellationToken ct) =>
        ResolveFirstPositiveAsync(p =>
            p.GetAislingBodyAnimationFrameCountAsync(bodyId, gender, kind, ct));

    public Task<SpriteData> GetEquipmentAnimationFrameAsync(
        EquipmentLayer layer,
        uint spriteId,
        Networking.Protocol.Gender gender,
        uint dyeColor,
        BodyAnimationKind kind,
        Networking.Protocol.Direction facing,
        int frameIndex,
        CancellationToken ct) =>
        ResolveFirstNonNullAsync(p =>
            p.GetEquipmentAnimationFrameAsync(layer, spriteId, gender, dyeColor, kind, facing, frameIndex, ct));

    public Task<SpriteData> GetEmoteOverlayFrameAsync(
        Networking.Protocol.Gender gender,
        Networking.Protocol.Direction facing,
        int frameIndex,
        CancellationToken ct) =>
        ResolveFirstNonNullAsync(p => p.GetEmoteOverlayFrameAsync(gender, facing, frameIndex, ct));

    private async Task<T> ResolveOrThrowAsync<T>(System.Func<ArchiveAssetProvider, Task<T>> lookup)
    {
        for (var i = 0; i < _layers.Count; i++)
        {
            try
            {
                // The filter lets the last layer's AssetNotFoundException escape unchanged. With
                // three layers all missing the asset, the caller sees the exception thrown by
                // layer 2, while those from layers 0 and 1 are swallowed.
                return await lookup(_layers[i]);
            }
            catch (AssetNotFoundException) when (i < _layers.Count - 1)
            {
                // Try the next (lower priority) archive in the stack.
            }
        }

        // Not reachable for a stack built by the constructor, since a non-empty stack always
        // returns or throws inside the loop.
        throw new System.InvalidOperationException("Stacked provider had no layers to resolve.");
    }

    private async Task<T?> ResolveFirstNonNullAsync<T>(System.Func<ArchiveAssetProvider, Task<T?>> lookup)
        where T : class
    {
        foreach (var layer in _layers)
        {
            // Exceptions are not caught here, so a layer that throws stops the search instead of
            // deferring to lower layers.
            var value = await lookup(layer);
            if (value != null)
            {
                return value;
            }
        }
        return null;
    }

    // A layer returning 0 is treated as "fall through to the next source",
    // so the first strictly positive count wins.
    private async Task<int> ResolveFirstPositiveAsync(System.Func<ArchiveAssetProvider, Task<int>> lookup)
    {
        foreach (var layer in _layers)
        {
            // Negative counts are skipped too. With counts 0, 5, 7 the result is 5, and it is 0 if
            // no layer gives a positive count.
            var value = await lookup(layer);
            if (value > 0)
            {
                return value;
            }
        }
        return 0;
    }

    public void Dispose()
    {
        // Disposes each wrapping provider in stack order. The reader list is not iterated here.
        foreach (var layer in _layers)
        {
            layer.Dispose();
        }
    }
}

/*
 * Builds an asset archive file from assets that are staged in memory first. Each typed Add method
 * builds an AssetKey and serialises its payload to bytes. AddRaw then hashes those bytes,
 * compresses each distinct hash only once on a per-thread ZSTD compressor, and maps the key to the
 * shared Pending result. CommitAsync sorts the entries by their encoded key bytes and packs the
 * distinct blobs into one payload region. It then encodes the index, builds a Merkle tree over the
 * payload, and writes two files: the header, index, payload and Merkle data to the output path,
 * and a ".skel" copy without the payload. CommitAsync disposes the compressors, so any add that
 * has to compress a new blob must come before it.
 */
using System.Buffers;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Blake3;
using AlteTro.AssetArchive.Format;
using ZstdSharp;
using Protocol = AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Writer;

public sealed class AssetArchiveWriter
{
    private readonly string _outputPath;
    private readonly int _zstdLevel;
    private readonly uint _contentVersion;
    private readonly ArchiveKind _kind;
    /// <summary>
    /// Holds one entry per key; AddRaw rejects duplicate keys, so EntryCount is the number of
    /// successful adds.
    /// </summary>
    private readonly ConcurrentDictionary<AssetKey, Pending> _pendingBlobs = new();
    /// <summary>
    /// Dedupe table: one Pending per distinct content hash, shared by every key whose serialised
    /// bytes hash the same.
    /// </summary>
    private readonly ConcurrentDictionary<Hash, Pending> _blobsByHash = new();
    /// <summary>
    /// Creates one compressor per thread, lazily, at the configured level; trackAllValues lets
    /// CommitAsync reach and dispose every instance created.
    /// </summary>
    private readonly ThreadLocal<Compressor> _compressors;

    public AssetArchiveWriter(
        string outputPath,
        int zstdLevel = BlobCodec.ZstdLevel,
        uint? contentVersion = null,
        ArchiveKind kind = ArchiveKind.Base)
    {
        _outputPath      = outputPath;
        _zstdLevel       = zstdLevel;
        _contentVersion  = contentVersion ?? 5;
        _kind            = kind;
        _compressors     = new ThreadLocal<Compressor>(() => new Compressor(_zstdLevel), trackAllValues: true);
    }

    /// <summary>True when an entry already exists for the exact key.</summary>
    public bool ContainsKey(AssetKey key) => _pendingBlobs.ContainsKey(key);

    /// <summary>Total distinct entries registered (NOT distinct blobs — use <see cref="DistinctBlobCount"/>).</summary>
    public int EntryCount => _pendingBlobs.Count;

    /// <summary>Distinct blobs that will end up in the archive after dedupe.</summary>
    public int DistinctBlobCount => _blobsByHash.Count;

    private void AddRaw(AssetKey key, byte[] blob)
    {
        // Hashes the uncompressed bytes, so identical content is found before any compression
        // work. The factory only runs for a hash not yet in the table. Under a race, GetOrAdd may
        // run it on two threads, but only one Pending is stored and returned to both.
        var hash = Hasher.Hash(blob);
        // Static lambda with an explicit state tuple, so no closure is allocated per call.
        var pending = _blobsByHash.GetOrAdd(hash, static (h, args) =>
        {
            var (self, src) = args;
            var compressed = self._compressors.Value!.Wrap(src).ToArray();
            var uncompLen = checked((uint)src.Length);
            // The container falls back to STORED when ZSTD output is no
            // smaller than the source.
            var hashBytes = h.AsSpan().ToArray();
            // Equal sizes also fall back to STORED. Example: a 100-byte blob that compresses to
            // 120 bytes is kept raw with CompLen 0 and UncompLen 100; one that compresses to 40
            // bytes gets CompLen 40 and UncompLen 100.
            return compressed.Length >= src.Length
                ? new Pending(hashBytes, src.ToArray(), CompLen: 0, uncompLen)
                : new Pending(hashBytes, compressed, checked((uint)compressed.Length), uncompLen);
        }, (this, blob));

        // The throw happens after the hash entry exists. CommitAsync walks only keyed entries, so
        // a blob registered only under a rejected key is never written.
        if (!_pendingBlobs.TryAdd(key, pending))
            throw new InvalidOperationException($"Duplicate key for {key}.");
    }

    /// <summary>Stage a pre-decompressed asset payload directly. The writer's
    /// internal hash + re-compress path is preserved but no decoding is
    /// performed.</summary>
    public void AddRawBlob(AssetKey key, byte[] decompressedBlob) => AddRaw(key, decompressedBlob);

    // ----------------------------------------------------------------
    // Per-kind add methods. Each one constructs the AssetKey + serialises
    // the typed payload into the byte blob the container expects.
    // ----------------------------------------------------------------

    public void AddBackgroundTile(uint tileId, RgbaImage image)
        => AddRaw(AssetKey.BackgroundTile(tileId), Serialize(image));

    public void AddForegroundTile(uint tileId, RgbaImage image, bool screenBlend)
        => AddRaw(AssetKey.ForegroundTile(tileId), Serialize(new ForegroundTilePayload(image, screenBlend)));

    public void AddAislingBody(uint bodyId, Sex sex, Protocol.Direction dir, int phase, AnchoredSprite sprite)
        => AddRaw(AssetKey.AislingBody(bodyId, sex, dir, phase), Serialize(sprite));

    /// <summary>Per-frame Aisling body-animation sprite. Each (anim,
    /// direction, frame) keys its own blob.</summary>
    public void AddAislingBodyAnimation(
        uint bodyId, Sex sex, BodyAnim anim, Protocol.Direction dir, int frameIndex, AnchoredSprite sprite)
        => AddRaw(AssetKey.AislingBodyAnimation(bodyId, sex, anim, dir, frameIndex), Serialize(sprite));

    /// <summary>Monster sprite frame.</summary>
    public void AddMonsterSprite(
        uint spriteId, MonsterAnim anim, int phase, Protocol.Direction dir, AnchoredSprite sprite)
        => AddRaw(AssetKey.MonsterSprite(spriteId, anim, phase, dir), Serialize(sprite));

    public void AddItemSprite(uint spriteId, DyeableAnchoredSprite sprite)
        => AddRaw(AssetKey.ItemSprite(spriteId), Serialize(sprite));

    public void AddIcon(uint id, RgbaImage image)
        => AddRaw(AssetKey.Icon(id), Serialize(image));

    public void AddHud(AlteTro.Client.Core.Assets.HudElement element, byte theme, RgbaImage image)
        => AddRaw(AssetKey.Hud(element, theme), Serialize(image));

    public void AddEmoteOverlay(uint frameIndex, Sex sex, Protocol.Direction dir, AnchoredSprite sprite)
        => AddRaw(AssetKey.EmoteOverlay(frameIndex, sex, dir), Serialize(sprite));

    public void AddSkillIcon(uint iconId, AnchoredSprite sprite) =>
        AddRaw(AssetKey.SkillIcon(iconId), Serialize(sprite));

    public void AddSpellIcon(uint iconId, AnchoredSprite sprite) =>
        AddRaw(AssetKey.SpellIcon(iconId), Serialize(sprite));

    public void AddLegendIcon(uint iconId, AnchoredSprite sprite) =>
        AddRaw(AssetKey.LegendIcon(iconId), Serialize(sprite));

    public void AddEquipmentSprite(
        AlteTro.Client.Core.Assets.EquipmentLayer layer,
        uint spriteId,
        Sex sex,
        Protocol.Direction dir,
        int phase,
        DyeableAnchoredSprite sprite)
        => AddRaw(AssetKey.EquipmentSprite(layer, spriteId, sex, dir, phase), Serialize(sprite));

    /// <summary>Equipment animation frame.</summary>
    public void AddEquipmentAnimation(
        AlteTro.Client.Core.Assets.EquipmentLayer layer,
        uint spriteId,
        Sex sex,
        BodyAnim anim,
        Protocol.Direction dir,
        int frameIndex,
        DyeableAnchoredSprite sprite)
        => AddRaw(AssetKey.EquipmentAnimation(layer, spriteId, sex, anim, dir, frameIndex), Serialize(sprite));

    public void AddDyeColorTable(DyeColorTablePayload table)
        => AddRaw(AssetKey.DyeColorTable(), Serialize(table));

    // Map block: one entry per map id; entries are content-deduped so
    // identical maps collapse to a single on-disk blob.
    public void AddMap(uint mapId, AlteTro.AssetArchive.Format.Map map)
        => AddRaw(AssetKey.Map(mapId), Serialize(map));

    // Monster metadata.
    public void AddMonsterMeta(uint spriteId, MonsterMeta meta)
        => AddRaw(AssetKey.MonsterMeta(spriteId), Serialize(meta));

    // Tile-animation overlay.
    public void AddTileAnimation(uint tileId, TileLayer layer, TileAnimationPayload anim)
        => AddRaw(AssetKey.TileAnimation(tileId, layer), Serialize(anim));

    // Background music track.
    public void AddMusic(uint trackId, AudioPayload audio)
        => AddRaw(AssetKey.Music(trackId), Serialize(audio));

    // Sound effect.
    public void AddSoundEffect(uint soundId, AudioPayload audio)
        => AddRaw(AssetKey.SoundEffect(soundId), Serialize(audio));

    // Effect animation.
    public void AddEffect(uint effectId, EffectPayload payload)
        => AddRaw(AssetKey.Effect(effectId), Serialize(payload));

    /// <summary>
    /// Each Serialize overload presizes the MemoryStream with an estimate of the written size.
    /// ToArray returns exactly the bytes written, so a wrong estimate costs only a reallocation,
    /// never a wrong blob.
    /// </summary>
    private static byte[] Serialize(RgbaImage img)
    {
        using var ms = new MemoryStream(img.RgbaPixels.Length + 4);
        img.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(ForegroundTilePayload payload)
    {
        using var ms = new MemoryStream(payload.Image.RgbaPixels.Length + 5);
        payload.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(AnchoredSprite s)
    {
        using var ms = new MemoryStream(s.RgbaPixels.Length + 8);
        s.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(Map m)
    {
        using var ms = new MemoryStream();
        m.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(MonsterMeta m)
    {
        using var ms = new MemoryStream();
        m.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(TileAnimationPayload a)
    {
        // Example: 4 frame tile ids give a capacity of 5 + 4*2 = 13 bytes.
        using var ms = new MemoryStream(5 + a.FrameTileIds.Length * 2);
        a.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(AudioPayload a)
    {
        using var ms = new MemoryStream(a.Mp3Bytes.Length + 4);
        a.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(EffectPayload e)
    {
        // Example: two frames with 64 pixel bytes each give 8 + (12+64) + (12+64) = 160 bytes.
        using var ms = new MemoryStream(8 + e.Frames.Sum(f => 12 + f.RgbaPixels.Length));
        e.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(DyeableAnchoredSprite s)
    {
        // A null DyeMask adds nothing beyond the one extra byte.
        using var ms = new MemoryStream(8 + s.RgbaPixels.Length + 1 + (s.DyeMask?.Length ?? 0));
        s.WriteTo(ms);
        return ms.ToArray();
    }

    private static byte[] Serialize(DyeColorTablePayload t)
    {
        // Example: 3 entries of 4 colours give 2 + 3*(1 + 4*3) = 41 bytes.
        using var ms = new MemoryStream(2 + t.Entries.Length * (1 + t.ColorsPerEntry * 3));
        t.WriteTo(ms);
        return ms.ToArray();
    }

    public async Task CommitAsync(CancellationToken ct = default)
    {
        // Stable order on the index by AssetKey.EncodeTo bytes.
        var keys = _pendingBlobs.Keys.ToArray();
        // Each key is encoded into a fixed-length buffer so the keys can be compared and written
        // byte-wise.
        var encoded = new byte[keys.Length][];
        for (int i = 0; i < keys.Length; i++)
        {
            byte[] b = new byte[AssetKey.EncodedLength];
            keys[i].EncodeTo(b);
            encoded[i] = b;
        }
        // Array.Sort reorders keys in step with encoded, so keys[i] still matches encoded[i]. The
        // lexicographic byte order makes the index independent of the order in which concurrent
        // adds were inserted.
        Array.Sort(encoded, keys, Comparer<byte[]>.Create(
            static (a, b) => a.AsSpan().SequenceCompareTo(b)));

        // The blob table holds one row per distinct blob hash; several
        // entries can share a row. The payload buffer starts at the sum
        // of the distinct payload lengths, deduped by hash byte content.
        long estimatedTotalLen = 0;
        // HashKey gives byte-content equality; raw byte[] keys would compare by reference and
        // never match.
        var seenHashes = new HashSet<HashKey>();
        foreach (var k in keys)
        {
            var p = _pendingBlobs[k];
            // Sums PayloadBytes, the compressed or stored bytes actually written, counting each
            // hash once.
            if (seenHashes.Add(new HashKey(p.Hash))) estimatedTotalLen += p.PayloadBytes.LongLength;
        }
        // The checked cast throws OverflowException if the deduped payload exceeds int.MaxValue,
        // because MemoryStream capacity is an int.
        using var payloadBuf = new MemoryStream(checked((int)estimatedTotalLen));
        var blobIndexByHash = new Dictionary<HashKey, int>();
        var blobRows = new List<BlobRow>();
        var entryBlobRow = new int[keys.Length];

        for (int i = 0; i < keys.Length; i++)
        {
            ct.ThrowIfCancellationRequested();
            var p = _pendingBlobs[keys[i]];
            var hk = new HashKey(p.Hash);
            // A hash gets its row the first time it appears in sorted key order. Example: sorted
            // keys A, B, C where A and C share a hash give rows 0 (A) and 1 (B), and entryBlobRow
            // = [0, 1, 0].
            if (!blobIndexByHash.TryGetValue(hk, out var bi))
            {
                // The offset is relative to the start of the payload region, not to the file.
                long off = payloadBuf.Length;
                payloadBuf.Write(p.PayloadBytes);
                bi = blobRows.Count;
                blobIndexByHash[hk] = bi;
                blobRows.Add(new BlobRow((ulong)off, p.UncompLen, p.CompLen, p.Hash));
            }
            entryBlobRow[i] = bi;
        }

        // The index hash covers the exact encoded index bytes that are written to disk.
        var indexBytes = IndexCodec.Encode(encoded, entryBlobRow, blobRows);
        var indexHash  = Hasher.Hash(indexBytes);
        byte[] indexHashBytes = indexHash.AsSpan().ToArray();
        // GetBuffer avoids a copy; slicing to Length drops any unused capacity past the written
        // data.
        var payload = payloadBuf.GetBuffer().AsMemory(0, (int)payloadBuf.Length);
        var tree = MerkleTree.BuildParallel(payload, Magic.MerkleLeafSize);
        var merkleBytes = tree.Serialize();

        // The main file is laid out contiguously as header | index | payload | Merkle. Example:
        // with an index of 200 bytes, payloadOff is HeaderSize + 200, and merkleOff adds the
        // payload length.
        const ulong headerSize = Magic.HeaderSize;
        ulong indexOff   = headerSize;
        ulong indexLen   = (ulong)indexBytes.Length;
        ulong payloadOff = indexOff + indexLen;
        ulong payloadLen = (ulong)payload.Length;
        ulong merkleOff  = payloadOff + payloadLen;
        ulong merkleLen  = (ulong)merkleBytes.Length;

        var header = new ArchiveHeader
        {
            ContentVersion = _contentVersion,
            IndexOffset    = indexOff,   IndexLength   = indexLen,
            PayloadOffset  = payloadOff, PayloadLength = payloadLen,
            MerkleOffset   = merkleOff,  MerkleLength  = merkleLen,
            MerkleLeafSize = Magic.MerkleLeafSize,
            MerkleRoot     = tree.Root.ToArray(),
            IndexHash      = indexHashBytes,
            Kind           = _kind,
        };

        byte[] headerBytes = new byte[Magic.HeaderSize];
        // The header is serialised once and reused for both files, so both carry identical
        // offsets, root and index hash.
        header.WriteTo(headerBytes);

        // FileMode.Create truncates any existing file at the path.
        await using (var fs = new FileStream(_outputPath, FileMode.Create, FileAccess.Write, FileShare.None))
        {
            await fs.WriteAsync(headerBytes, ct);
            await fs.WriteAsync(indexBytes,  ct);
            await fs.WriteAsync(payload,     ct);
            await fs.WriteAsync(merkleBytes, ct);
        }
        // The skeleton omits the payload, so its Merkle bytes follow the index directly, while the
        // header offsets still describe the full file's layout.
        await using (var fs = new FileStream(_outputPath + ".skel", FileMode.Create, FileAccess.Write, FileShare.None))
        {
            await fs.WriteAsync(headerBytes, ct);
            await fs.WriteAsync(indexBytes,  ct);
            await fs.WriteAsync(merkleBytes, ct);
        }

        // Dispose Compressor instances explicitly AND dispose the
        // ThreadLocal container.
        foreach (var c in _compressors.Values) { try { c.Dispose(); } catch { } }
        // After this, any ThreadLocal.Value access throws ObjectDisposedException. An add whose
        // hash is already staged skips the factory and so does not touch it.
        _compressors.Dispose();
    }

    // `CompLen == 0` is reserved as a sentinel for "STORED" — the payload
    // bytes are already the raw uncompressed data and `UncompLen` is their
    // length. Compression always produces a non-empty ZSTD frame so this
    // never collides with a real size.
    private readonly record struct Pending(byte[] Hash, byte[] PayloadBytes, uint CompLen, uint UncompLen);

    /// <summary>
    /// Wraps a hash array for content equality. It keeps the reference, not a copy, so it relies on
    /// Pending.Hash staying unchanged.
    /// </summary>
    private readonly struct HashKey : IEquatable<HashKey>
    {
        private readonly byte[] _bytes;
        public HashKey(byte[] bytes) { _bytes = bytes; }
        public bool Equals(HashKey other) => _bytes.AsSpan().SequenceEqual(other._bytes);
        public override bool Equals(object? obj) => obj is HashKey k && Equals(k);
        public override int GetHashCode()
        {
            // Only the first eight bytes (or fewer for a shorter array) feed the hash code, folded
            // with multiplier 31. Example: bytes [1, 2] give 1*31 + 2 = 33. Equals still compares
            // the full content.
            var span = _bytes.AsSpan(0, Math.Min(8, _bytes.Length));
            int h = 0;
            foreach (var b in span) h = (h * 31) + b;
            return h;
        }
    }
}

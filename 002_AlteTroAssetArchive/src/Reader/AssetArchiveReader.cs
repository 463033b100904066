using System.Buffers;
using System.Buffers.Binary;
using System.Collections.Immutable;
using Blake3;
using AlteTro.AssetArchive.Format;
using AlteTro.Assets.WorkingFormat;
using ZstdSharp;
using Protocol = AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Reader;

/// <summary>
/// Public consumer surface: random-access, no-decompress-everything,
/// BLAKE3-verify-on-read. Opens the file; parses header, index table, Merkle tree;
/// exposes typed accessors.
/// </summary>
public sealed class AssetArchiveReader : IDisposable
{
    /// <summary>
    /// Positional-read seam. Only the 256-byte header, the index region and the
    /// Merkle region are read at open; thereafter each lazy blob fault does a positional read of
    /// exactly the bytes it needs, so the payload is never held in memory as a whole.
    /// </summary>
    private readonly ArchiveSource _source;
    private readonly ArchiveHeader _header;
    private readonly byte[] _indexBytes;
    private readonly IndexCodec.TableLayout _layout;
    private readonly MerkleTree _merkle;
    private readonly bool[] _leafVerified;
    /// <summary>
    /// This lock serializes leaf verification so that two threads do not read and hash the same
    /// leaf at the same time.
    /// </summary>
    private readonly object _verifyLock = new();

    public uint ContentVersion => _header.ContentVersion;
    public int EntryCount => _layout.EntryCount;

    /// <summary>Kind declared in the archive header.</summary>
    public ArchiveKind Kind => _header.Kind;

    /// <summary>
    /// Thread-local Zstd decompressors — Decompressor is NOT thread-safe, so concurrent GetBlob
    /// callers each get their own.
    /// </summary>
    private readonly ThreadLocal<Decompressor> _decompressors = new(() => new Decompressor(), trackAllValues: true);

    private AssetArchiveReader(
        ArchiveSource source,
        ArchiveHeader header,
        byte[] indexBytes,
        IndexCodec.TableLayout layout,
        MerkleTree merkle)
    {
        _source = source;
        _header = header;
        _indexBytes = indexBytes;
        _layout = layout;
        _merkle = merkle;
        // There is one flag per Merkle leaf. Flags start false and are only ever set to true, so
        // each leaf is checked at most once over the reader's lifetime.
        _leafVerified = new bool[merkle.LeafCount];
    }

    public static AssetArchiveReader Open(string path)
    {
        // RandomAccess (not MemoryMapped): reads only the bytes each lazy fault touches, never pre-faults the whole archive.
        var handle = File.OpenHandle(path, FileMode.Open, FileAccess.Read, FileShare.Read,
            FileOptions.RandomAccess);
        // If open fails, the handle is disposed here as well as in OpenFromSource, so it is
        // released even if the source constructor throws.
        try { return OpenFromSource(new FileHandleSource(handle)); }
        catch { handle.Dispose(); throw; }
    }

    /// <summary>Open an archive whose entire file content is already resident in memory.
    /// Lazy blob decompression still happens per <see cref="GetBlob"/> call.
    /// The bytes are NOT copied before the reader takes ownership — the caller must not mutate
    /// them afterwards.</summary>
    public static AssetArchiveReader OpenFromBytes(byte[] fileBytes)
    {
        // Even the in-memory path validates header, index and Merkle root.
        return OpenFromSource(new ByteArraySource(fileBytes));
    }

    private static AssetArchiveReader OpenFromSource(ArchiveSource source)
    {
        try
        {
            // The fixed 256-byte header is the minimum size for a file. The region extents are
            // checked only after the header has been parsed.
            if (source.Length < Magic.HeaderSize)
            {
                throw new InvalidDataException(".lrar file too short for header.");
            }

            Span<byte> headerBytes = stackalloc byte[Magic.HeaderSize];
            source.Read(0, headerBytes);
            var header = ArchiveHeader.ReadFrom(headerBytes);

            // Forward-compat gate: reject archives whose declared content version
            // is below our minimum supported reader version.
            if (header.ContentVersion < Magic.MinimumSupportedContentVersion)
            {
                throw new InvalidDataException(
                    $".lrar archive ContentVersion={header.ContentVersion} is below the " +
                    "minimum supported version (5). " +
                    "Recompile the archive with the current writer.");
            }

            // Bounds-check the declared regions before anything (index hash, merkle) reads them.
            ulong fileLength = (ulong)source.Length;
            // These extent checks must run before any ReadArray below, because every later read
            // trusts the header offsets.
            if (header.IndexOffset + header.IndexLength > fileLength)
            {
                throw new InvalidDataException(".lrar index extent exceeds file length.");
            }
            if (header.PayloadOffset + header.PayloadLength > fileLength)
            {
                throw new InvalidDataException(".lrar payload extent exceeds file length.");
            }
            if (header.MerkleOffset + header.MerkleLength > fileLength)
            {
                throw new InvalidDataException(".lrar merkle extent exceeds file length.");
            }

            // Only the small index table is materialized — the reader holds the index bytes but
            // NEVER the payload (random-access via GetBlob into the file).
            byte[] indexBytes = source.ReadArray((long)header.IndexOffset, checked((int)header.IndexLength));
            // The whole index is hashed before any row is parsed, so the blob and entry checks
            // below run only on an index that matches the header.
            byte[] computedIndexHash = Hasher.Hash(indexBytes).AsSpan().ToArray();
            if (!computedIndexHash.AsSpan().SequenceEqual(header.IndexHash))
            {
                // The message calls out the header-vs-region mismatch as a corrupt-index signal.
                throw new InvalidDataException(
                    ".lrar index hash mismatch (header vs index region) — index corrupt or tampered.");
            }

            // Zero-length prohibition: walk the blob table; any zero onDiskLength
            // is corrupt.
            var layout = IndexCodec.ReadLayout(indexBytes);
            // Every blob row is checked once here so that GetBlob can skip its own range
            // validation on each read.
            for (int i = 0; i < layout.BlobCount; i++)
            {
                var row = IndexCodec.ReadBlobRow(indexBytes, layout, i);
                if (row.OnDiskLength == 0)
                {
                    throw new InvalidDataException(
                        $"Blob {i} is zero-length; zero-length blob prohibited (spec §7.2).");
                }
                // Hardening: a tampered index naming a range outside the payload region would otherwise
                // reach GetBlob as an unchecked read range — reject at open.
                if (row.PayloadOffset > header.PayloadLength ||
                    row.OnDiskLength > header.PayloadLength - row.PayloadOffset)
                {
                    throw new InvalidDataException(
                        $"Blob {i} payload range exceeds the payload region.");
                }
            }

            // Hardening: an entry that references a nonexistent blob ordinal would otherwise read a
            // corrupt blob row (OOB) at GetBlob time.
            for (int i = 0; i < layout.EntryCount; i++)
            {
                int ordinal = IndexCodec.EntryOrdinal(indexBytes, layout, i);
                // The unsigned cast rejects negative ordinals as well as ordinals that are too
                // large, in a single comparison.
                if ((uint)ordinal >= (uint)layout.BlobCount)
                {
                    throw new InvalidDataException(
                        $"Entry {i} references blob ordinal {ordinal} out of range " +
                        $"(blobCount {layout.BlobCount}).");
                }
            }

            byte[] merkleBytes = source.ReadArray((long)header.MerkleOffset, checked((int)header.MerkleLength));
            var merkle = MerkleTree.Deserialize(merkleBytes);
            // Leaves are checked against this deserialized tree later, so its root has to match
            // the header before any leaf check can be relied on.
            if (!merkle.Root.SequenceEqual(header.MerkleRoot))
            {
                throw new InvalidDataException(
                    ".lrar merkle root mismatch (header vs serialized tree).");
            }

            // From here the reader owns the source and releases it in Dispose.
            return new AssetArchiveReader(source, header, indexBytes, layout, merkle);
        }
        catch
        {
            // Any failure during open releases the source, so a rejected archive never leaves the
            // file handle or the buffer held.
            source.Dispose();
            throw;
        }
    }

    // ===== IndexCodec helpers =====

    /// <summary>
    /// Resolve a key → blob row via the packed 16-byte key search (IndexCodec).
    /// </summary>
    private BlobRow? Resolve(AssetKey key)
    {
        Span<byte> packedKey = stackalloc byte[AssetKey.EncodedLength];
        key.EncodeTo(packedKey);
        // A negative ordinal means the key is absent, and callers turn that into null or false.
        int ordinal = IndexCodec.FindOrdinal(_indexBytes, _layout, packedKey);
        return ordinal < 0 ? null : IndexCodec.ReadBlobRow(_indexBytes, _layout, ordinal);
    }

    /// <summary>Public binary blob lookup.</summary>
    public byte[] GetBlob(AssetKey key)
    {
        var row = Resolve(key) ?? throw new KeyNotFoundException($"Asset {key} not present in archive.");

        // The row offset is relative to the start of the payload region, and adding the header's
        // PayloadOffset turns it into a file-absolute position.
        long blobStart = (long)(_header.PayloadOffset + row.PayloadOffset);
        int onDiskLength = checked((int)row.OnDiskLength);

        // RENTED read buffer (pooled rental instead of a fresh GC buffer per cold load).
        // Returned in the finally below.
        byte[] rental = ArrayPool<byte>.Shared.Rent(onDiskLength);
        try
        {
            // Rent may return an array longer than requested, so every read and decompress goes
            // through this exact-length slice and never through the whole rental.
            var compressedSpan = rental.AsSpan(0, onDiskLength); // exact slice of the rental
            _source.Read(blobStart, compressedSpan);             // positional bounded fault
            // The blob's ON-DISK byte range must pass BLAKE3 leaf verification BEFORE
            // the bytes are zstd-decompressed — covering the compressed byte ranges.
            VerifyChunkRange(row.PayloadOffset, row.OnDiskLength);

            // Decompression symmetry: read onDiskLength bytes; decompress if
            // IsCompressed; return UncompressedLength bytes.
            byte[] result;
            if (row.IsCompressed)
            {
                // The expected uncompressed length is passed as the output capacity. The length
                // comparison below still rejects a frame that decodes to fewer bytes.
                result = _decompressors.Value!.Unwrap(compressedSpan, checked((int)row.UncompressedLength)).ToArray();
                if (result.Length != (long)row.UncompressedLength)
                {
                    throw new InvalidDataException(
                        $"Blob {key}: decompressed length {result.Length} != expected {row.UncompressedLength}.");
                }
            }
            else
            {
                // The copy is needed because the rental goes back to the pool in the finally
                // block. Returning a view over it would hand out memory that other callers reuse.
                result = compressedSpan.ToArray();
            }

            return result;
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(rental);
        }
    }

    /// <summary>Whether the archive holds an entry for the key.</summary>
    public bool ContainsKey(AssetKey key)
    {
        Span<byte> packedKey = stackalloc byte[AssetKey.EncodedLength];
        key.EncodeTo(packedKey);
        return IndexCodec.FindOrdinal(_indexBytes, _layout, packedKey) >= 0;
    }

    /// <summary>
    /// Enumerate all keys in the archive. Decodes the packed entry keys straight out of the index (lazy — no array).
    /// </summary>
    public IEnumerable<AssetKey> Keys
    {
        get
        {
            // Keys is evaluated lazily and decodes from the index on every enumeration, so each
            // enumeration walks all entries again.
            for (int i = 0; i < _layout.EntryCount; i++)
            {
                yield return DecodeEntryKey(i);
            }
        }
    }

    // An entry's key is reconstructed directly from its packed entry key bytes.
    private AssetKey DecodeEntryKey(int i)
    {
        return AssetKey.Decode(IndexCodec.EntryKey(_indexBytes, _layout, i));
    }

    public IEnumerable<AssetKey> KeysOfFamily(AssetFamily family)
    {
        // The filter is a linear scan over every entry key, not a lookup.
        return Keys.Where(k => k.Family == family);
    }

    // ===== Merkle leaf verification =====

    /// <summary>
    /// BLAKE3-verify-on-read: verify only the Merkle leaves that overlap the
    /// blob's ON-DISK payload byte range, remembering verified leaves so each is checked once.
    /// Covers the compressed byte ranges, not just the decompressed output.
    /// </summary>
    private void VerifyChunkRange(ulong payloadRelativeOffset, uint length)
    {
        int leafSize = (int)_header.MerkleLeafSize;
        // Leaf indexing is relative to the payload section start.
        var leafFrom = checked((int)(payloadRelativeOffset / (ulong)leafSize));
        // The end is inclusive, so a range that crosses a boundary spans two leaves. For example,
        // offset 65530 with length 10 and a leaf size of 65536 gives leafFrom 0 and leafTo 65539 /
        // 65536 = 1. Open rejects zero-length blobs, so length - 1 cannot wrap here.
        var leafTo = checked((int)((payloadRelativeOffset + length - 1) / (ulong)leafSize));
        for (int leaf = leafFrom; leaf <= leafTo; leaf++)
        {
            // The open-time checks compare blob ranges with the payload length and do not compare
            // them with the leaf count. A range past the last leaf is therefore caught here and
            // not at open.
            if (leaf >= _leafVerified.Length)
            {
                throw new InvalidDataException($"Merkle leaf {leaf} out of range.");
            }
            // The unlocked read is a fast path for leaves that are already verified. A flag is
            // only ever set after a leaf has passed, so a stale false just sends the thread into
            // the lock for a second check, and it never skips a leaf that has not been verified.
            if (_leafVerified[leaf])
            {
                continue;
            }
            lock (_verifyLock)
            {
                // Double-check inside the lock (another thread may have just verified).
                if (_leafVerified[leaf])
                {
                    continue;
                }
                ulong leafStartAbs = _header.PayloadOffset + ((ulong)leaf * (ulong)leafSize);
                ulong payloadEnd = _header.PayloadOffset + _header.PayloadLength;
                // The last leaf is cut short at the end of the payload. For example, with a leaf
                // size of 65536 and a payload length of 150000, leaves 0 and 1 are full and leaf 2
                // holds 150000 - 131072 = 18928 bytes.
                int leafByteLength = checked((int)(Math.Min(leafStartAbs + (ulong)leafSize, payloadEnd) - leafStartAbs));
                // Rent the per-leaf read buffer.
                byte[] rented = ArrayPool<byte>.Shared.Rent(leafByteLength);
                try
                {
                    var leafBytes = rented.AsSpan(0, leafByteLength); // EXACT leaf length
                    _source.Read((long)leafStartAbs, leafBytes);
                    if (!_merkle.VerifyLeaf(leaf, leafBytes))
                    {
                        throw new InvalidDataException($"Merkle leaf {leaf} failed verification.");
                    }
                }
                finally
                {
                    ArrayPool<byte>.Shared.Return(rented);
                }

                // Recorded only after verification succeeded.
                _leafVerified[leaf] = true;
            }
        }
    }

    // ===== Convenience typed accessors =====

    /// <summary>Map background tile.</summary>
    public RgbaImage GetBackgroundTile(uint tileId) => RgbaImage.ReadFrom(GetBlob(AssetKey.BackgroundTile(tileId)));

    /// <summary>Foreground tile.</summary>
    public ForegroundTilePayload GetForegroundTile(uint tileId) => ForegroundTilePayload.ReadFrom(GetBlob(AssetKey.ForegroundTile(tileId)));

    public AnchoredSprite GetAislingBody(uint bodyId, Sex sex,
        Protocol.Direction dir, int phase)
        => AnchoredSprite.ReadFrom(GetBlob(AssetKey.AislingBody(bodyId, sex, dir, phase)));

    public AnchoredSprite GetAislingBodyAnimation(uint bodyId, Sex sex,
        BodyAnim anim, Protocol.Direction dir, int frameIndex)
        => AnchoredSprite.ReadFrom(GetBlob(AssetKey.AislingBodyAnimation(bodyId, sex, anim, dir, frameIndex)));

    public bool ContainsAislingBodyAnimation(uint bodyId, Sex sex,
        BodyAnim anim, Protocol.Direction dir, int frameIndex)
        => ContainsKey(AssetKey.AislingBodyAnimation(bodyId, sex, anim, dir, frameIndex));

    public AnchoredSprite GetMonsterSprite(uint spriteId,
        MonsterAnim anim, int phase, Protocol.Direction dir)
        => AnchoredSprite.ReadFrom(GetBlob(AssetKey.MonsterSprite(spriteId, anim, phase, dir)));

    public bool ContainsMonsterSprite(uint spriteId,
        MonsterAnim anim, int phase, Protocol.Direction dir)
        => ContainsKey(AssetKey.MonsterSprite(spriteId, anim, phase, dir));

    public DyeableAnchoredSprite GetItemSprite(uint spriteId)
        => DyeableAnchoredSprite.ReadFrom(GetBlob(AssetKey.ItemSprite(spriteId)));

    public RgbaImage GetIcon(uint id)
        => RgbaImage.ReadFrom(GetBlob(AssetKey.Icon(id)));

    /// <summary>HUD chrome panel bitmap.</summary>
    public RgbaImage GetHud(Client.Core.Assets.HudElement element, byte theme)
        => RgbaImage.ReadFrom(GetBlob(AssetKey.Hud(element, theme)));

    public AnchoredSprite GetEmoteOverlay(uint frameIndex,
        Sex sex, Protocol.Direction dir)
        => AnchoredSprite.ReadFrom(GetBlob(AssetKey.EmoteOverlay(frameIndex, sex, dir)));

    public bool ContainsEmoteOverlay(uint frameIndex,
        Sex sex, Protocol.Direction dir)
        => ContainsKey(AssetKey.EmoteOverlay(frameIndex, sex, dir));

    public AnchoredSprite GetSkillIcon(uint iconId)
    {
        return AnchoredSprite.ReadFrom(GetBlob(AssetKey.SkillIcon(iconId)));
    }

    public AnchoredSprite GetSpellIcon(uint iconId)
    {
        return AnchoredSprite.ReadFrom(GetBlob(AssetKey.SpellIcon(iconId)));
    }

    public AnchoredSprite GetLegendIcon(uint iconId)
    {
        return AnchoredSprite.ReadFrom(GetBlob(AssetKey.LegendIcon(iconId)));
    }

    public DyeableAnchoredSprite GetEquipmentSprite(Client.Core.Assets.EquipmentLayer layer, uint spriteId,
        Sex sex, Protocol.Direction dir, int phase)
        => DyeableAnchoredSprite.ReadFrom(
            GetBlob(AssetKey.EquipmentSprite(layer, spriteId, sex, dir, phase)));

    /// <summary>
    /// Equipment sprite for one frame of a body animation.
    /// </summary>
    public DyeableAnchoredSprite GetEquipmentAnimation(Client.Core.Assets.EquipmentLayer layer, uint spriteId,
        Sex sex, BodyAnim anim, Protocol.Direction dir, int frameIndex)
        => DyeableAnchoredSprite.ReadFrom(GetBlob(
            AssetKey.EquipmentAnimation(layer, spriteId, sex, anim, dir, frameIndex)));

    public bool ContainsEquipmentAnimation(Client.Core.Assets.EquipmentLayer layer, uint spriteId,
        Sex sex, BodyAnim anim, Protocol.Direction dir, int frameIndex)
        => ContainsKey(AssetKey.EquipmentAnimation(layer, spriteId, sex, anim, dir, frameIndex));

    public DyeColorTablePayload GetDyeColorTable()
        => DyeColorTablePayload.ReadFrom(GetBlob(AssetKey.DyeColorTable()));

    public bool HasDyeColorTable() => ContainsKey(AssetKey.DyeColorTable());

    /// <summary>Map data.</summary>
    public Format.Map GetMap(uint mapId)
        => Format.Map.ReadFrom(GetBlob(AssetKey.Map(mapId)));

    /// <summary>Monster metadata.</summary>
    public MonsterMeta GetMonsterMeta(uint spriteId)
        => MonsterMeta.ReadFrom(GetBlob(AssetKey.MonsterMeta(spriteId)));

    /// <summary>Tile animation for a tile id and layer.</summary>
    public TileAnimationPayload GetTileAnimation(uint tileId, TileLayer layer)
        => TileAnimationPayload.ReadFrom(GetBlob(AssetKey.TileAnimation(tileId, layer)));

    /// <summary>Music/BGM. Opaque <see cref="AudioPayload"/>.</summary>
    public AudioPayload GetMusic(uint trackId)
        => AudioPayload.ReadFrom(GetBlob(AssetKey.Music(trackId)));

    /// <summary>Sound effect. Opaque <see cref="AudioPayload"/>.</summary>
    public AudioPayload GetSoundEffect(uint soundId)
        => AudioPayload.ReadFrom(GetBlob(AssetKey.SoundEffect(soundId)));

    /// <summary>Spell effect animation.</summary>
    public EffectPayload GetEffect(uint effectId)
        => EffectPayload.ReadFrom(GetBlob(AssetKey.Effect(effectId)));

    public void Dispose()
    {
        // Dispose every thread's decompressor before the ThreadLocal wrapper so no
        // Decompressor object outlives the reader.
        foreach (Decompressor decompressor in _decompressors.Values)
        {
            try
            {
                decompressor.Dispose();
            }
            catch
            {
                // Already-disposed decompressor instance (defensive only).
            }
        }
        // The source is disposed last, after which any further GetBlob or leaf verification on
        // this reader cannot read.
        _decompressors.Dispose();
        _source.Dispose();
    }

    /// <summary>
    /// Byte source for the archive. Positional (offset-absolute) reads, no shared file position to race.
    /// </summary>
    private abstract class ArchiveSource : IDisposable
    {
        public abstract long Length { get; }
        public abstract void Read(long offset, Span<byte> dest);

        public byte[] ReadArray(long offset, int length)
        {
            // The buffer is freshly allocated and not pooled, because index and Merkle bytes are
            // kept for the reader's lifetime.
            var bytes = new byte[length];
            Read(offset, bytes);
            return bytes;
        }

        public virtual void Dispose() { }
    }

    private sealed class ByteArraySource : ArchiveSource
    {
        private byte[] _bytes;

        public ByteArraySource(byte[] bytes) => _bytes = bytes;

        public override long Length => _bytes.Length;

        public override void Read(long offset, Span<byte> dest)
        {
            // After this check offset + length fits within the array length, so the int cast below
            // cannot truncate.
            if (offset < 0 || offset + dest.Length > _bytes.Length)
            {
                throw new InvalidDataException(".lrar read out of bounds.");
            }
            _bytes.AsSpan((int)offset, dest.Length).CopyTo(dest);
        }
    }

    /// <summary>
    /// File-handle source. RandomAccess.Read may return fewer bytes than requested and reports EOF as
    /// bytesRead==0, so Read loops until dest is filled.
    /// </summary>
    private sealed class FileHandleSource : ArchiveSource
    {
        private readonly Microsoft.Win32.SafeHandles.SafeFileHandle _handle;

        public FileHandleSource(Microsoft.Win32.SafeHandles.SafeFileHandle handle)
        {
            _handle = handle;
            // The length is captured once at open. If the file changes size after that, the bounds
            // check and the loop above are what catch a short read.
            Length = RandomAccess.GetLength(handle);
        }

        public override long Length { get; }

        public override void Read(long offset, Span<byte> dest)
        {
            // Requests are bounded by the length captured at open, so a read past that length
            // fails with InvalidDataException and not a short read.
            if (offset < 0 || offset + dest.Length > Length)
            {
                throw new InvalidDataException(".lrar read out of bounds.");
            }
            int got = 0;
            while (got < dest.Length)
            {
                // Each iteration resumes at offset + got into the unfilled tail, because a single
                // call may return only part of the request.
                int n = RandomAccess.Read(_handle, dest[got..], offset + got);
                // A zero-byte result means the file ended before the buffer was filled. Without
                // this check the loop would spin forever on a truncated file.
                if (n == 0)
                {
                    throw new EndOfStreamException(".lrar read hit end of file before filling the buffer.");
                }
                got += n;
            }
        }

        public override void Dispose() => _handle.Dispose();
    }
}

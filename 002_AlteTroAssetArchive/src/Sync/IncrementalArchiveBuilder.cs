using System.Buffers;
using System.IO.MemoryMappedFiles;
using System.Security.Cryptography;
using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// Merkle-backed incremental archive builder. Writes <c>&lt;output&gt;.part</c> containing entries in
/// target order. Reusable blobs copy from a source archive; missing blobs accept
/// streamed bytes (one at a time; caller pulls and disposes the stream). On <see cref="CommitAsync"/>,
/// every leaf is verified against the target's Merkle tree before the <c>.part</c> is atomically
/// renamed into place.
/// </summary>
/// <remarks>
/// Blobs are keyed by their blob hash. Merkle leaves are verified against the .part at commit,
/// either from hashes taken while writing or by reading the leaf back.
/// </remarks>
public sealed class IncrementalArchiveBuilder : IAsyncDisposable
{
    /// <summary>
    /// Final path the finished file is moved to; nothing is written here until CommitAsync
    /// succeeds.
    /// </summary>
    private readonly string _outputPath;
    /// <summary>
    /// Working file the output name plus ".part"; it survives a crash or an uncommitted dispose, so
    /// a later builder can resume from it.
    /// </summary>
    private readonly string _partPath;
    private readonly ArchiveDiffPlan _plan;
    private readonly Dictionary<HashKey, MissingBlob> _missingByHash;
    private readonly Dictionary<HashKey, ReusableBlob> _reusableByHash;
    /// <summary>
    /// Blob hashes already in place in the .part, whether copied, written or found by the resume
    /// scan. Both write methods return early on a hit here.
    /// </summary>
    private readonly HashSet<HashKey> _satisfied;
    private FileStream? _partStream;
    private bool _committed;
    /// <summary>
    /// Null after a resume, so every leaf is read back at commit; this session's writes alone can't
    /// vouch for bytes left by an earlier run.
    /// </summary>
    private LeafCoverageTracker? _tracker;

    /// <summary>
    /// Number of leaves <see cref="CommitAsync"/> had to re-hash via a <c>.part</c> read-back.
    /// Zero on the happy path — every leaf was covered by the write-stream tracker.
    /// Non-zero means a commit fell back to the slow path for that many leaves — worth flagging
    /// if it's large on what should be a cold, fully-covered commit. Test visibility.
    /// </summary>
    internal int LeavesReadBackAtCommit { get; private set; }

    /// <summary>
    /// Open or create the <c>&lt;output&gt;.part</c> file. If an existing <c>.part</c> is present
    /// with the target's file size and its leading 256 bytes match <c>plan.Target.HeaderBytes</c>,
    /// the builder resumes after a full prefix scan: every blob whose payload leaves are
    /// byte-for-byte in place validates as satisfied (both reusable and missing via the same
    /// Merkle check). Otherwise the file is recreated with a fresh header, index, and empty payload.
    /// </summary>
    public IncrementalArchiveBuilder(string outputPath, ArchiveDiffPlan plan)
    {
        _outputPath = outputPath;
        _partPath = outputPath + ".part";
        _plan = plan;
        // Key dictionaries by the actual blob-hash bytes (raw byte[] keys would compare by
        // reference, so lookups with a fresh array would never hit).
        _missingByHash = new Dictionary<HashKey, MissingBlob>(plan.Missing.Count);
        // A hash listed twice keeps the later entry, so each blob hash is satisfied once.
        foreach (var m in plan.Missing) _missingByHash[new HashKey(m.BlobHash)] = m;

        _reusableByHash = new Dictionary<HashKey, ReusableBlob>(plan.Reusable.Count);
        foreach (var r in plan.Reusable) _reusableByHash[new HashKey(r.BlobHash)] = r;

        _satisfied = new HashSet<HashKey>();

        OpenOrCreatePartFile();
    }

    public bool IsBlobSatisfied(ReadOnlySpan<byte> blobHash)
    {
        // Copies the span so it fits the array-backed key; equality is by content, so the copy
        // still finds the stored entry.
        return _satisfied.Contains(new HashKey(blobHash.ToArray()));
    }

    /// <summary>
    /// Copy a reusable blob from its source location in the client's <c>.lrar</c> to its
    /// allocated offset in the <c>.part</c> file. Idempotent: copying the same hash twice is
    /// a no-op (already-satisfied map hit).
    /// </summary>
    public async ValueTask CopyReusableAsync(byte[] blobHash, CancellationToken ct = default)
    {
        var key = new HashKey(blobHash);
        if (_satisfied.Contains(key)) return;
        if (!_reusableByHash.TryGetValue(key, out var entry))
            throw new InvalidOperationException(
                $"Blob hash not in plan.Reusable: {Convert.ToHexString(blobHash)[..16]}…");

        var source = entry.Source;
        // Reusable copies are exact on-disk byte copies, so the source span must be the same
        // length as the target slot.
        if (source.Length != (long)entry.OnDiskLength)
            throw new InvalidDataException(
                $"Reusable blob hash matches but on-disk length differs " +
                $"(source {source.Length} vs target {entry.OnDiskLength}). " +
                $"PlanUpdate must demote length-mismatched blobs to Missing (§13.6); " +
                $"reaching CopyReusableAsync with a mismatch is an internal invariant violation, not an expected runtime condition.");

        // The plan offset is relative to the payload; adding the header's payload offset gives the
        // absolute file position. For example, a payload offset of 4096 and a blob offset of 100
        // give position 4196. checked makes an out-of-range sum throw instead of wrapping.
        var dstOffset = checked((long)(_plan.Target.Header.PayloadOffset +
                                       entry.TargetPayloadOffset));

        // Copy byte-for-byte. Use a dedicated source FileStream (the builder
        // shouldn't reuse the reader's shared stream concurrently).
        var srcFs = new FileStream(source.FilePath, FileMode.Open, FileAccess.Read,
                                   FileShare.Read, bufferSize: 4096, useAsync: true);
        try
        {
            // Seeks to the absolute start of the blob inside the source archive; CopyExactAsync
            // reads from this position forward.
            srcFs.Position = source.Offset;
            await CopyExactAsync(srcFs, _partStream!, dstOffset, source.Length,
                                 _tracker, (long)entry.TargetPayloadOffset, ct);
            // Marked only after every byte was copied. A throw or cancel leaves the hash
            // unsatisfied, so a retry writes the whole blob again.
            _satisfied.Add(key);
        }
        finally
        {
            await srcFs.DisposeAsync();
        }
    }

    /// <summary>
    /// Write a missing blob from a caller-supplied stream into its allocated offset. The caller
    /// must supply exactly the expected on-disk byte count. Idempotent.
    /// </summary>
    public async ValueTask WriteMissingAsync(byte[] blobHash, Stream bytes, int count, CancellationToken ct = default)
    {
        var key = new HashKey(blobHash);
        if (_satisfied.Contains(key)) return;
        if (!_missingByHash.TryGetValue(key, out var entry))
            throw new InvalidOperationException(
                $"Blob hash not in plan.Missing: {Convert.ToHexString(blobHash)[..16]}…");

        // The count must equal the planned on-disk length, or neighbouring blobs in the payload
        // would be overwritten or left with a gap.
        if (count != (int)entry.OnDiskLength)
            throw new ArgumentException(
                $"Blob byte count {count} != expected {entry.OnDiskLength}.", nameof(count));

        var dstOffset = checked((long)(_plan.Target.Header.PayloadOffset +
                                       entry.TargetPayloadOffset));

        // Reads from the caller's stream at its current position; a stream that ends early throws
        // and the blob stays unsatisfied.
        await CopyExactAsync(bytes, _partStream!, dstOffset, count,
                             _tracker, (long)entry.TargetPayloadOffset, ct);
        _satisfied.Add(key);
    }

    /// <summary>
    /// Verify every Merkle leaf against the target skeleton, then flush + atomic-rename the
    /// <c>.part</c> into the caller-specified output path. Throws
    /// <see cref="InvalidDataException"/> on any leaf hash mismatch. Throws
    /// <see cref="InvalidOperationException"/> if any blob in the plan lacks a satisfy call.
    /// </summary>
    public async Task CommitAsync(CancellationToken ct = default, Action<long, long>? onVerifyProgress = null, Action? onFlush = null)
    {
        if (_committed) throw new InvalidOperationException("Already committed.");
        if (_partStream == null) throw new InvalidOperationException("Builder disposed.");

        // Every planned blob must be satisfied.
        var unsatisfied = new List<HashKey>();
        foreach (var kv in _missingByHash) if (!_satisfied.Contains(kv.Key)) unsatisfied.Add(kv.Key);
        foreach (var kv in _reusableByHash) if (!_satisfied.Contains(kv.Key)) unsatisfied.Add(kv.Key);
        // Reports satisfied out of planned. A hash in both Missing and Reusable counts twice in
        // the total.
        if (unsatisfied.Count > 0)
            throw new InvalidOperationException(
                $"Commit requires {_satisfied.Count}/{_missingByHash.Count + _reusableByHash.Count} blobs; " +
                $"{unsatisfied.Count} unsatisfied.");

        // Write-hash the payload region via a leaf-aligned coverage tracker: every byte written
        // through CopyExactAsync / WriteMissingAsync tagged the Merkle leaves it touched. At
        // commit, leaves fully covered this session are verified against BLAKE3 of the bytes
        // the tracker buffered — zero disk I/O. Leaves touched partially, or never at all,
        // fall back to the read-back-and-hash path. Torn coverage (two writes disagreeing
        // about what sits at a leaf's offset) also falls back, keeping the commit correct under
        // any sequence of overlapping or out-of-order writes.
        if (_tracker is null)
        {
            // Resumed-from-prior-.part path: no session tracker was ever built. Full
            // read-back verify remains the only correct option.
            VerifyPayloadAgainstMerkle(onVerifyProgress);
        }
        else
        {
            VerifyPayloadUsingWriteHashes(_tracker, onVerifyProgress);
        }

        // Runs after every leaf has been verified and before the slow flush to disk, so the caller
        // can report that phase.
        onFlush?.Invoke();
        await _partStream.FlushAsync(ct);
        // Forces the data to the device before the rename, so the final name never points at a
        // file whose data is only partly stored.
        _partStream.Flush(flushToDisk: true);
        // The handle is closed first because the move needs the file unlocked (it was opened with
        // FileShare.None).
        await _partStream.DisposeAsync();
        _partStream = null;

        // Replaces an existing output file in one step; _committed is set only if the move
        // succeeds.
        File.Move(_partPath, _outputPath, overwrite: true);
        _committed = true;
    }

    public async ValueTask DisposeAsync()
    {
        // Closes the handle without deleting the .part, so an unfinished build can resume in a
        // later session.
        if (_partStream != null)
        {
            await _partStream.DisposeAsync();
            _partStream = null;
        }
    }

    // ------ internals ------

    private void OpenOrCreatePartFile()
    {
        // Resume detection: if a .part file exists with the right shape (right size, header matches
        // the target skeleton's header bytes), keep it and scan it for blobs already in place.
        // Otherwise delete it and start over with a freshly sized file.
        var skeleton = _plan.Target;
        var totalFileSize = skeleton.LrarFileSize;

        bool alreadyValidPart = false;
        if (File.Exists(_partPath))
        {
            try
            {
                var info = new FileInfo(_partPath);
                // A leftover file is kept only if it has the exact target size and the same 256
                // header bytes; anything else is treated as stale.
                if (info.Length == totalFileSize && HeaderMatches())
                    alreadyValidPart = true;
            }
            catch (IOException) { alreadyValidPart = false; }
        }

        if (!alreadyValidPart && File.Exists(_partPath))
            File.Delete(_partPath);

        _partStream = new FileStream(
            _partPath,
            alreadyValidPart ? FileMode.Open : FileMode.Create,
            FileAccess.ReadWrite,
            FileShare.None,
            bufferSize: 4096,
            useAsync: true);

        if (!alreadyValidPart)
        {
            // Sizes the new file to the full target length at once, so any blob can be written at
            // its offset in any order.
            _partStream.SetLength(totalFileSize);
        }

        // Always write the (same) header/index/merkle bytes so a resumed .part guards against
        // header drift; cheap, and guarantees the file is structurally valid going in.
        _partStream.Position = 0;
        _partStream.Write(skeleton.HeaderBytes.Span);
        _partStream.Position = (long)skeleton.Header.IndexOffset;
        _partStream.Write(skeleton.IndexBytes.Span);
        _partStream.Position = (long)skeleton.Header.MerkleOffset;
        _partStream.Write(skeleton.MerkleBytes.Span);

        if (alreadyValidPart)
        {
            // Rebuilds the satisfied set from bytes already on disk, so only blobs still absent
            // need a copy or download.
            ScanSatisfiedBlobs();
            _tracker = null; // resumed session: full read-back verify is required at commit
            return;
        }

        _tracker = new LeafCoverageTracker(
            leafSize: (int)skeleton.Header.MerkleLeafSize,
            payloadLength: (long)skeleton.Header.PayloadLength,
            leafCount: skeleton.Merkle.LeafCount);
    }

    private bool HeaderMatches()
    {
        using var fs = new FileStream(_partPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        // Reads only the first 256 bytes. The SequenceEqual test succeeds only if the skeleton's
        // header bytes are exactly 256 long.
        Span<byte> header = stackalloc byte[Magic.HeaderSize];
        if (fs.Read(header) != Magic.HeaderSize) return false;
        return header.SequenceEqual(_plan.Target.HeaderBytes.Span);
    }

    /// <summary>
    /// Walk the target's unique-blob layout and validate each blob against the writer's
    /// satisfied-set. A blob counts as present iff every Merkle leaf its on-disk span overlaps
    /// hashes cleanly against the target's Merkle tree. Because the Merkle tree is derived from
    /// the target layout and we only accept a match, this scan is safe to run against a
    /// <c>.part</c> whose payload was never written or holds stale bytes — such leaves don't
    /// match the target Merkle tree, so nothing is accepted from them.
    /// </summary>
    private void ScanSatisfiedBlobs()
    {
        var skeleton = _plan.Target;
        var leafSize = (int)skeleton.Header.MerkleLeafSize;
        var merkle = skeleton.Merkle;
        var payloadOff = (long)skeleton.Header.PayloadOffset;
        var payloadLen = (long)skeleton.Header.PayloadLength;
        var payloadEnd = payloadOff + payloadLen;

        // Cache per-leaf verification outcomes — many blobs share the same leaf, especially
        // small ones, so recomputing leaf hashes per-blob would thrash the disk.
        var leafCount = merkle.LeafCount;
        var leafVerdict = new bool[leafCount]; // true = hashed-matched target, false = unverified
        var leafBuffer = new byte[leafSize];

        for (int leaf = 0; leaf < leafCount; leaf++)
        {
            long leafStart = payloadOff + (long)leaf * leafSize;
            // The last leaf can be short. For example, with a payload of 10000 bytes and 4096-byte
            // leaves, leaf 2 holds 1808 bytes.
            int leafLen = (int)(Math.Min(leafStart + leafSize, payloadEnd) - leafStart);
            _partStream!.Position = leafStart;
            var read = _partStream.Read(leafBuffer, 0, leafLen);
            // A short read leaves the leaf unverified rather than failing; its blobs simply count
            // as not yet satisfied.
            if (read != leafLen) continue;
            if (merkle.VerifyLeaf(leaf, leafBuffer.AsSpan(0, leafLen)))
                leafVerdict[leaf] = true;
        }

        foreach (var blob in skeleton.UniqueBlobs)
        {
            // Zero-length blobs are never marked here; the upper-bound formula below would give a
            // wrong leaf for them.
            if (blob.OnDiskLength == 0) continue;
            int firstLeaf = (int)(blob.PayloadOffset / (uint)leafSize);
            // A blob's last byte is at offset plus length minus 1. For example, offset 4000 and
            // length 200 with 4096-byte leaves cover leaves 0 and 1.
            int lastLeaf = (int)((blob.PayloadOffset + blob.OnDiskLength - 1) / (uint)leafSize);
            bool allMatch = true;
            for (int l = firstLeaf; l <= lastLeaf; l++)
            {
                if (!leafVerdict[l]) { allMatch = false; break; }
            }
            if (allMatch)
                _satisfied.Add(new HashKey(blob.BlobHash));
        }
    }

    private void VerifyPayloadAgainstMerkle(Action<long, long>? onProgress = null)
    {
        var skeleton = _plan.Target;
        var leafSize = (int)skeleton.Header.MerkleLeafSize;
        var merkle = skeleton.Merkle;
        var payloadOff = (long)skeleton.Header.PayloadOffset;
        var payloadLen = (long)skeleton.Header.PayloadLength;
        var payloadEnd = payloadOff + payloadLen;

        // Stream-read one leaf at a time to keep the working set small on large payloads.
        // Reuse a single leaf-size buffer across leaves.
        var leafCount = merkle.LeafCount;
        var leafBuffer = new byte[leafSize];

        for (int leaf = 0; leaf < leafCount; leaf++)
        {
            long leafStart = payloadOff + (long)leaf * leafSize;
            int read = (int)(Math.Min(leafStart + leafSize, payloadEnd) - leafStart);
            _partStream!.Position = leafStart;
            // On the resumed path every leaf must pass; the first mismatch throws and the .part is
            // not renamed.
            _partStream.ReadExactly(leafBuffer, 0, read);

            if (!merkle.VerifyLeaf(leaf, leafBuffer.AsSpan(0, read)))
                throw new InvalidDataException(
                    $".part payload leaf {leaf} failed merkle verification at commit.");

            LeavesReadBackAtCommit++;
            onProgress?.Invoke(leaf + 1, leafCount);
        }
    }

    /// <summary>
    /// Verify every Merkle leaf using a mix of write-time hashes (for leaves the tracker saw
    /// fully covered leaf-aligned) and read-back + hash (for the few that weren't). For the
    /// common cold-start path, every leaf is tracker-covered and this loop never hits the
    /// disk.
    /// </summary>
    private void VerifyPayloadUsingWriteHashes(LeafCoverageTracker tracker, Action<long, long>? onProgress = null)
    {
        var skeleton = _plan.Target;
        var leafSize = (int)skeleton.Header.MerkleLeafSize;
        var merkle = skeleton.Merkle;
        var payloadOff = (long)skeleton.Header.PayloadOffset;
        var payloadLen = (long)skeleton.Header.PayloadLength;
        var payloadEnd = payloadOff + payloadLen;

        var leafCount = merkle.LeafCount;
        byte[]? leafBuffer = null; // lazily allocated for the read-back fallback

        for (int leaf = 0; leaf < leafCount; leaf++)
        {
            // A hash exists only for a leaf written in order from byte 0 to its end with no other
            // write to it, so it equals BLAKE3 of what was written there.
            if (tracker.TryGetLeafHash(leaf, out var writeHash))
            {
                // Hash-while-copy path: Merkle tree compares 32-byte hashes, no disk read.
                if (!merkle.VerifyLeafHash(leaf, writeHash))
                    throw new InvalidDataException(
                        $".part payload leaf {leaf} failed merkle verification at commit " +
                        $"(hash-while-copy).");
            }
            else
            {
                // Leaf wasn't fully covered this session — read it back from disk and hash.
                leafBuffer ??= new byte[leafSize];
                long leafStart = payloadOff + (long)leaf * leafSize;
                int read = (int)(Math.Min(leafStart + leafSize, payloadEnd) - leafStart);
                _partStream!.Position = leafStart;
                _partStream.ReadExactly(leafBuffer, 0, read);

                if (!merkle.VerifyLeaf(leaf, leafBuffer.AsSpan(0, read)))
                    throw new InvalidDataException(
                        $".part payload leaf {leaf} failed merkle verification at commit.");
                LeavesReadBackAtCommit++;
            }
            onProgress?.Invoke(leaf + 1, leafCount);
        }
    }

    /// <summary>
    /// Stream-copy exactly <paramref name="count"/> bytes from <paramref name="src"/> to the
    /// <c>.part</c> at the given <paramref name="dstOffset"/>. Works for seekable
    /// (<see cref="FileStream"/>) and non-seekable (<see cref="MemoryStream"/>, ZStandard decoder
    /// output, etc.) sources. Also records the raw bytes in <paramref name="tracker"/> (when
    /// non-null) so <see cref="CommitAsync"/> can skip the read-back-and-rehash step for any
    /// leaf this session fully covered.
    /// </summary>
    private static async ValueTask CopyExactAsync(Stream src, FileStream dst, long dstOffset, int count,
        LeafCoverageTracker? tracker, long payloadStart, CancellationToken ct)
    {
        dst.Position = dstOffset;
        // The buffer is at most 80 KiB, and smaller for small blobs, so a small blob doesn't
        // allocate the full size.
        var buf = new byte[Math.Min(count, 81920)];
        int remaining = count;
        var payloadPos = payloadStart;
        while (remaining > 0)
        {
            // A single read may return fewer bytes than asked for, so the loop keeps reading until
            // count bytes have arrived.
            var read = await src.ReadAsync(buf.AsMemory(0, Math.Min(buf.Length, remaining)), ct);
            if (read == 0)
                throw new InvalidDataException(
                    $"Source ran out of bytes; expected {count}, got {count - remaining}.");
            await dst.WriteAsync(buf.AsMemory(0, read), ct);
            // The tracker gets the same bytes that were just written, at their payload-relative
            // position.
            tracker?.Feed(payloadPos, buf.AsSpan(0, read));
            payloadPos += read;
            remaining -= read;
        }
    }

    // ------ hash-while-copy tracker ------

    /// <summary>
    /// Leaf-aligned coverage tracker used to skip the hashing read-back at commit. For each Merkle
    /// leaf, it watches the write stream: bytes land in a per-leaf buffer in order, and once the
    /// leaf is fully covered (which, for non-tail leaves, means exactly the leaf size in bytes
    /// written contiguously starting at the leaf boundary), the BLAKE3 hash is cached. At commit,
    /// <see cref="CommitAsync"/> consults the cache and skips read-back for every fully-covered
    /// leaf. Leaves that weren't fully covered this session fall back to the read-back-and-hash
    /// path. Torn coverage — two conflicting writes at the same offset, under the same leaf —
    /// downgrades that leaf to the fallback too.
    /// </summary>
    private sealed class LeafCoverageTracker
    {
        private const int Poisoned = -1; // torn coverage; always fall back to read-back

        private readonly int _leafSize;
        private readonly long _payloadLength;
        private readonly int _leafCount;
        private readonly int[] _fill;       // bytes accumulated in _buf[i]; Poisoned on tear
        private readonly byte[][] _buf;     // per-leaf buffer; null after hash computed
        private readonly byte[][] _hash;    // null until leaf fully covered

        public LeafCoverageTracker(int leafSize, long payloadLength, int leafCount)
        {
            _leafSize = leafSize;
            _payloadLength = payloadLength;
            _leafCount = leafCount;
            _fill = new int[leafCount];
            _buf = new byte[leafCount][];
            _hash = new byte[leafCount][];
        }

        /// <summary>
        /// Length of a leaf, which is shorter for the final leaf when the payload isn't a multiple
        /// of the leaf size.
        /// </summary>
        private int LeafLen(int leaf) =>
            (int)Math.Min(_leafSize, _payloadLength - (long)leaf * _leafSize);

        /// <summary>
        /// Feed <paramref name="bytes"/> into the tracker at <paramref name="payloadOffset"/>
        /// (payload-relative). Bytes may span multiple leaves; each leaf segment is accumulated
        /// independently. Out-of-range offsets are silently ignored — the fallback
        /// read-back path catches any leaf the tracker doesn't fully cover.
        /// </summary>
        public void Feed(long payloadOffset, ReadOnlySpan<byte> bytes)
        {
            while (!bytes.IsEmpty)
            {
                int leaf = (int)(payloadOffset / _leafSize);
                // Bytes past the last leaf are dropped, and the rest of the span goes with them.
                if (leaf < 0 || leaf >= _leafCount) return;
                int leafLen = LeafLen(leaf);
                int rel = (int)(payloadOffset - (long)leaf * _leafSize);
                // Cuts the segment at the leaf boundary; the loop feeds the rest to the following
                // leaves.
                int toCopy = Math.Min(leafLen - rel, bytes.Length);
                ApplyToLeaf(leaf, rel, leafLen, bytes[..toCopy]);
                payloadOffset += toCopy;
                bytes = bytes[toCopy..];
            }
        }

        private void ApplyToLeaf(int leaf, int rel, int leafLen, ReadOnlySpan<byte> seg)
        {
            // Any second write to a leaf that is already finished or poisoned poisons it for good,
            // even if the bytes are identical, so the read-back decides that leaf.
            if (_hash[leaf] != null || _fill[leaf] == Poisoned)
            {
                // Leaf already resolved; any repeat write must fall back to read-back.
                _fill[leaf] = Poisoned;
                _hash[leaf] = null;
                _buf[leaf] = null;
                return;
            }

            // Only writes that append exactly at the current fill point are accepted; anything
            // else drops the buffer.
            if (rel != _fill[leaf])
            {
                // Out-of-order (gap, overlap, or rewrite out of position) — poison and let the
                // read-back fallback handle this leaf.
                _fill[leaf] = Poisoned;
                _buf[leaf] = null;
                return;
            }

            var buf = _buf[leaf] ??= new byte[leafLen];
            seg.CopyTo(buf.AsSpan(rel));
            _fill[leaf] += seg.Length;

            if (_fill[leaf] == leafLen)
            {
                // The hash is taken over the whole leaf buffer, which equals leafLen, including
                // for the shorter tail leaf.
                _hash[leaf] = Blake3.Hasher.Hash(buf).AsSpan().ToArray();
                // The buffer is released once hashed, so memory holds only leaves that are partly
                // filled.
                _buf[leaf] = null;
            }
        }

        public bool TryGetLeafHash(int leaf, out ReadOnlySpan<byte> hash)
        {
            var h = _hash[leaf];
            if (h == null)
            {
                hash = default;
                return false;
            }
            hash = h;
            return true;
        }
    }

    /// <summary>
    /// Hashable key wrapper for blob-hash <c>byte[]</c> keys. Dictionary equality on a raw
    /// <c>byte[]</c> key defaults to reference equality, so a lookup with a different array
    /// holding the same bytes would miss. This struct compares the full byte content; the
    /// hash code folds only the first 8 bytes, which is plenty since blob hashes are already
    /// well-distributed.
    /// </summary>
    private readonly struct HashKey : IEquatable<HashKey>
    {
        private readonly byte[] _bytes;

        public HashKey(byte[] bytes) => _bytes = bytes;

        public bool Equals(HashKey other) => _bytes.AsSpan().SequenceEqual(other._bytes);
        public override bool Equals(object? obj) => obj is HashKey k && Equals(k);

        public override int GetHashCode()
        {
            // Fold first 8 bytes into an int; hash bytes are already well-distributed so we
            // don't need a full hash function.
            var span = _bytes.AsSpan(0, Math.Min(8, _bytes.Length));
            int h = 0;
            // Overflow wraps, because the default unchecked context applies; keys shorter than 8
            // bytes hash only the bytes they have.
            foreach (var b in span) h = h * 31 + b;
            return h;
        }
    }
}

using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// <see cref="IBlobInventory"/> over a local <c>.lrar</c> file. Loads the skeleton once and
/// pre-computes a <c>blobHash → BlobSource</c> map covering every unique blob — the hot path
/// during incremental sync is one dictionary lookup per planned reusable blob.
/// </summary>
public sealed class LrarBlobInventory : IBlobInventory, IDisposable
{
    private readonly string _path;
    private readonly Dictionary<HashKey, BlobSource> _byHash;

    public ArchiveSkeleton Skeleton { get; }

    private LrarBlobInventory(string path, ArchiveSkeleton skeleton, Dictionary<HashKey, BlobSource> byHash)
    {
        _path = path;
        Skeleton = skeleton;
        _byHash = byHash;
    }

    /// <summary>
    /// Open <paramref name="lrarPath"/> and pre-compute the skeleton + per-blob source map.
    /// Throws on malformed layout per <see cref="ArchiveSkeleton.FromLrarFile"/>.
    /// </summary>
    public static LrarBlobInventory Open(string lrarPath)
    {
        var skel = ArchiveSkeleton.FromLrarFile(lrarPath);
        var map = new Dictionary<HashKey, BlobSource>(skel.UniqueBlobs.Count);

        foreach (var ub in skel.UniqueBlobs)
        {
            // Stores absolute file offsets, so the builder can seek straight into the archive
            // file. checked makes overflow throw.
            var absOffset = checked((long)(skel.Header.PayloadOffset + ub.PayloadOffset));
            // A blob longer than int.MaxValue makes Open throw, because copy lengths are ints.
            var src = new BlobSource(lrarPath, absOffset, checked((int)ub.OnDiskLength));
            // Dictionary keyed by byte[] uses reference equality by default; wrap in a
            // HashKey that implements true value equality.
            map[new HashKey(ub.BlobHash)] = src;
        }

        return new LrarBlobInventory(lrarPath, skel, map);
    }

    public bool TryGet(ReadOnlySpan<byte> blobHash, out BlobSource source)
    {
        // Copies the span into an array to build the lookup key; a hit needs the same bytes, not
        // the same array.
        return _byHash.TryGetValue(new HashKey(blobHash.ToArray()), out source);
    }

    /// <summary>Hashable key over blob-hash <c>byte[]</c> — see IncrementalArchiveBuilder.HashKey for rationale.</summary>
    private readonly struct HashKey : IEquatable<HashKey>
    {
        private readonly byte[] _bytes;
        public HashKey(byte[] bytes) => _bytes = bytes;
        public bool Equals(HashKey other) => _bytes.AsSpan().SequenceEqual(other._bytes);
        public override bool Equals(object? obj) => obj is HashKey k && Equals(k);
        public override int GetHashCode()
        {
            var span = _bytes.AsSpan(0, Math.Min(8, _bytes.Length));
            int h = 0;
            foreach (var b in span) h = h * 31 + b;
            return h;
        }
    }

    public void Dispose() { }
}

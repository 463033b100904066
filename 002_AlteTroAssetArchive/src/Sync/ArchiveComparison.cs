using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// Blob-level diff: compares two archive skeletons by content-hash identity rather than asset-by-asset
/// (a deliberately *different* granularity from <see cref="ArchiveDiff"/>, which is about reusing local blobs to
/// transfer new ones). A blob is either identical (same <c>blob_hash</c>) or completely different (different hash) —
/// never partially changed — so set operations on content-hash cover everything.
/// </summary>
/// <remarks>
/// Answers "which blobs does each side lack" and "how many bytes differ between two archive snapshots" — all from
/// two skeletons alone.
/// </remarks>
public static class ArchiveComparison
{
    /// <summary>
    /// Blobs are matched only by content hash; lengths are not compared, so two entries with equal
    /// hashes always count as shared.
    /// </summary>
    public static ArchiveComparisonReport Compare(ArchiveSkeleton a, ArchiveSkeleton b)
    {
        // Indexer assignment rather than Add, so a hash repeated in b keeps the last entry instead
        // of throwing.
        var bIndex = new Dictionary<HashKey, UniqueBlob>(b.UniqueBlobs.Count);
        foreach (var u in b.UniqueBlobs)
            bIndex[new HashKey(u.BlobHash)] = u;

        var onlyInA = new List<UniqueBlob>();
        // A set, so a hash repeated in a is counted once in SharedBlobCount, while repeats missing
        // from b each land in onlyInA.
        var sharedHashes = new HashSet<HashKey>();
        foreach (var u in a.UniqueBlobs)
        {
            var key = new HashKey(u.BlobHash);
            if (bIndex.ContainsKey(key))
                sharedHashes.Add(key);
            else
                onlyInA.Add(u);
        }

        var onlyInB = new List<UniqueBlob>();
        foreach (var u in b.UniqueBlobs)
        {
            var key = new HashKey(u.BlobHash);
            // Membership in sharedHashes equals membership in a's hashes for every b key, so no
            // second index over a is needed.
            if (!sharedHashes.Contains(key))
                onlyInB.Add(u);
        }

        // Summed as long so many blobs near the int limit cannot overflow; e.g. three
        // 1,000,000,000-byte blobs give 3,000,000,000.
        var bytesToReachBFromA = onlyInB.Sum(static u => (long)u.OnDiskLength);
        var bytesToReachAFromB = onlyInA.Sum(static u => (long)u.OnDiskLength);

        return new ArchiveComparisonReport(onlyInA, onlyInB, sharedHashes.Count, bytesToReachBFromA, bytesToReachAFromB);
    }

    /// <summary>
    /// Wraps the hash array so dictionary and set compare by byte content, not by array reference.
    /// </summary>
    private readonly struct HashKey : IEquatable<HashKey>
    {
        private readonly byte[] _bytes;
        public HashKey(byte[] bytes) => _bytes = bytes;

        public bool Equals(HashKey other) => _bytes.AsSpan().SequenceEqual(other._bytes);
        public override bool Equals(object? obj) => obj is HashKey k && Equals(k);
        public override int GetHashCode()
        {
            // At most the first 8 bytes feed the bucket key.
            var span = _bytes.AsSpan(0, Math.Min(8, _bytes.Length));
            int h = 0;
            // Unchecked int arithmetic wraps silently; equal hashes still land in the same bucket
            // because Equals compares all bytes.
            foreach (var b in span) h = (h * 31) + b;
            return h;
        }
    }
}

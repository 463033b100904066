using Blake3;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// BLAKE3 payload Merkle tree of the asset archive container.
/// Leaves are the payload split into fixed, unaligned <see cref="Magic.MerkleLeafSize"/>
/// (64 KiB) chunks, in payload order (leaf <c>i</c> covers <c>[i·64 KiB, min(+64 KiB, P))</c>);
/// only the last leaf may be short, and no trailing empty leaf exists. Every node is a 32-byte
/// BLAKE3 hash; an odd trailing node is carried up to the next level unchanged. The empty payload
/// (<c>P == 0</c>) has <c>leafCount == 0</c> and root <c>0x00; 32 bytes</c>, serialized as the
/// <c>varint64(0)</c> alone.
/// Serialized form (the <c>.merkle</c> sidecar): <c>varint64(leafCount)</c> + level 0
/// (leaf hashes, bottom-up) + … + root level.
/// </summary>
public sealed class MerkleTree
{
    /// <summary>Number of leaves (<c>= ceil(P / 64 KiB)</c>, <c>0</c> for an empty payload).</summary>
    public int LeafCount { get; }

    /// <summary>
    /// The 32-byte Merkle root — also the <c>payloadRoot</c> of the whole archive.
    /// A 32-byte zero value for an empty payload (<c>LeafCount == 0</c>).
    /// </summary>
    public ReadOnlySpan<byte> Root =>
        LeafCount == 0 ? new byte[Magic.HashLength] : _levels[^1].AsSpan();

    /// <summary>
    /// Node levels bottom-up: <c>_levels[0]</c> is the leaf-hash level, <c>[^1]</c> the 1-node
    /// root level. <c>_levels[0].Length == LeafCount * 32</c> or is the single zero root for an
    /// empty payload; each subsequent level has <c>ceil(n / 2)</c> nodes.
    /// </summary>
    private readonly byte[][] _levels;

    private MerkleTree(int leafCount, byte[][] levels)
    {
        LeafCount = leafCount;
        _levels = levels;
    }

    /// <summary>Builds the tree for <paramref name="payload"/> (the contiguous payload region).</summary>
    public static MerkleTree Build(ReadOnlySpan<byte> payload, int leafSize = Magic.MerkleLeafSize)
    {
        if (leafSize <= 0) throw new ArgumentOutOfRangeException(nameof(leafSize), "leafSize must be positive.");
        if (payload.Length == 0)
            return new MerkleTree(0, new[] { new byte[Magic.HashLength] });
        // E.g. 150,000 bytes with 64 KiB leaves gives 3 leaves, the last 18,928 bytes.
        int leafCount = (payload.Length + leafSize - 1) / leafSize; // ceil; last leaf may be short
        // Large payloads with small leafSize can overflow this int product.
        var leaves = new byte[leafCount * Magic.HashLength];
        for (int i = 0; i < leafCount; i++)
            HashLeaf(payload, i, leafSize, leaves);
        return BuildFromLeaves(leaves, leafCount);
    }

    /// <summary>
    /// <see cref="Build"/> with leaf hashing spread across cores. Each leaf writes only its own
    /// 32 bytes of the leaf level and <see cref="BuildFromLeaves"/> derives the upper levels from
    /// those bytes alone, so the tree is identical to <see cref="Build"/> for the same payload
    /// regardless of thread count. Fewer than 256 leaves are hashed serially, where the fan-out
    /// overhead would exceed the work.
    /// </summary>
    public static MerkleTree BuildParallel(
        ReadOnlyMemory<byte> payload, int leafSize = Magic.MerkleLeafSize)
    {
        if (leafSize <= 0) throw new ArgumentOutOfRangeException(nameof(leafSize), "leafSize must be positive.");
        if (payload.Length == 0)
            return new MerkleTree(0, new[] { new byte[Magic.HashLength] });
        int leafCount = (payload.Length + leafSize - 1) / leafSize; // ceil; last leaf may be short
        var leaves = new byte[leafCount * Magic.HashLength];
        // Below 256 leaves the per-task overhead outweighs the hashing.
        if (leafCount < 256)
        {
            for (int i = 0; i < leafCount; i++)
                HashLeaf(payload.Span, i, leafSize, leaves);
        }
        else
        {
            System.Threading.Tasks.Parallel.For(0, leafCount,
                i => HashLeaf(payload.Span, i, leafSize, leaves));
        }
        return BuildFromLeaves(leaves, leafCount);
    }

    /// <summary>
    /// Computes one leaf's BLAKE3 hash straight into its 32-byte slot of the leaf level.
    /// </summary>
    private static void HashLeaf(ReadOnlySpan<byte> payload, int i, int leafSize, byte[] leaves)
    {
        int start = i * leafSize;
        // Clamps only the final leaf; every earlier leaf is full size.
        int end = Math.Min(start + leafSize, payload.Length);
        Blake3.Hash h = Blake3.Hasher.Hash(payload[start..end]);
        h.AsSpan().CopyTo(leaves.AsSpan(i * Magic.HashLength, Magic.HashLength));
    }

    /// <summary>
    /// Builds the tree from a completed leaf-hash level — shared by
    /// <see cref="Build"/> (whole payload) and <see cref="MerkleStreamBuilder.Build"/>
    /// (streamed; bit-identical for the same leaf placement).
    /// </summary>
    internal static MerkleTree BuildFromLeaves(byte[] leaves, int leafCount)
    {
        if (leafCount == 0)
            return new MerkleTree(0, new[] { new byte[Magic.HashLength] });
        var levels = new List<byte[]>();
        byte[] current = leaves;
        levels.Add(current);
        int n = leafCount;
        while (n > 1)
        {
            // E.g. 5 nodes become 3, then 2, then 1.
            int nextCount = (n + 1) / 2;
            var next = new byte[nextCount * Magic.HashLength];
            for (int i = 0; i < n; i += 2)
            {
                if (i + 1 < n)
                {
                    using var h = Blake3.Hasher.New();
                    h.Update(current.AsSpan(i * Magic.HashLength, Magic.HashLength));
                    h.Update(current.AsSpan((i + 1) * Magic.HashLength, Magic.HashLength));
                    // Parent = BLAKE3(left ‖ right); swapping the order changes every root.
                    h.Finalize().AsSpan().CopyTo(next.AsSpan(i / 2 * Magic.HashLength, Magic.HashLength));
                }
                else
                {
                    // An unpaired last node is copied, not rehashed, so a single leaf is its own
                    // root.
                    current.AsSpan(i * Magic.HashLength, Magic.HashLength)
                        .CopyTo(next.AsSpan(i / 2 * Magic.HashLength, Magic.HashLength));
                }
            }
            levels.Add(next);
            current = next;
            n = nextCount;
        }
        return new MerkleTree(leafCount, levels.ToArray());
    }

    /// <summary>Serializes to the <c>.merkle</c> sidecar form: <c>varint64(leafCount)</c> + all levels.</summary>
    public byte[] Serialize()
    {
        using var ms = new MemoryStream();
        Varint.Write((ulong)LeafCount, ms);
        if (LeafCount == 0)
            return ms.ToArray(); // empty payload: the varint(0) alone
        foreach (byte[] level in _levels)
            ms.Write(level);
        return ms.ToArray();
    }

    /// <summary>Parses the <c>.merkle</c> sidecar form produced by <see cref="Serialize"/>.</summary>
    public static MerkleTree Deserialize(ReadOnlySpan<byte> src)
    {
        // Level sizes are not stored; they are re-derived from leafCount with the same ceil(n/2)
        // rule as BuildFromLeaves.
        int leafCount = checked((int)Varint.Read(src, out int consumed));
        ReadOnlySpan<byte> rest = src[consumed..];
        if (leafCount == 0)
            return new MerkleTree(0, new[] { new byte[Magic.HashLength] });
        var levels = new List<byte[]>();
        int nodes = leafCount;
        int offset = 0;
        while (true)
        {
            int span = nodes * Magic.HashLength;
            // Trailing bytes after the root level are ignored, not rejected.
            if (offset + span > rest.Length) throw new InvalidDataException("Merkle level underflow.");
            levels.Add(rest.Slice(offset, span).ToArray());
            offset += span;
            if (nodes == 1) break;
            nodes = (nodes + 1) / 2;
        }
        return new MerkleTree(leafCount, levels.ToArray());
    }

    /// <summary>
    /// Verifies one leaf's bytes: hashes <paramref name="chunk"/> and checks it with
    /// <see cref="VerifyLeafHash"/>. Returns <c>false</c> for an out-of-range leaf index or an
    /// empty payload.
    /// </summary>
    public bool VerifyLeaf(int leafIndex, ReadOnlySpan<byte> chunk)
    {
        if (leafIndex < 0 || leafIndex >= LeafCount) return false;
        Span<byte> hash = stackalloc byte[Magic.HashLength];
        Blake3.Hasher.Hash(chunk).AsSpan().CopyTo(hash);
        return VerifyLeafHash(leafIndex, hash);
    }

    /// <summary>
    /// Recomputes the root from one leaf hash and its stored siblings, checking the leaf's
    /// membership against Root.
    /// </summary>
    public bool VerifyLeafHash(int leafIndex, ReadOnlySpan<byte> leafHash)
    {
        if (leafIndex < 0 || leafIndex >= LeafCount) return false;
        Span<byte> expected = _levels[0].AsSpan(leafIndex * Magic.HashLength, Magic.HashLength);
        if (!leafHash.SequenceEqual(expected)) return false;
        // Walk up: at each level hash with the sibling; an odd trailing node carries up unchanged.
        Span<byte> node = stackalloc byte[Magic.HashLength];
        expected.CopyTo(node);
        int idx = leafIndex;
        int count = LeafCount;
        for (int lvl = 0; lvl < _levels.Length - 1; lvl++)
        {
            int siblingIdx = idx ^ 1;
            // No sibling means this node is the odd trailing one and rises unchanged, matching the
            // build rule.
            if (siblingIdx < count)
            {
                using var h = Blake3.Hasher.New();
                ReadOnlySpan<byte> sibling = _levels[lvl].AsSpan(siblingIdx * Magic.HashLength, Magic.HashLength);
                // An even index is the left child, so its hash goes first.
                if ((idx & 1) == 0)
                {
                    h.Update(node);
                    h.Update(sibling);
                }
                else
                {
                    h.Update(sibling);
                    h.Update(node);
                }
                h.Finalize().AsSpan().CopyTo(node);
            }
            idx >>= 1;
            // Tracks the node count of the next level so the odd-node test stays correct.
            count = (count + 1) / 2;
        }
        return node.SequenceEqual(Root);
    }
}

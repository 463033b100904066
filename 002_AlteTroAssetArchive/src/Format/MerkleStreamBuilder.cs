using Blake3;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Incremental <see cref="MerkleTree"/> construction for streamed hashing.
/// Bytes are accepted contiguously in arrival order and cut into leaves of the configured size
/// regardless of call boundaries. Only per-leaf 32-byte BLAKE3 hashes persist;
/// <see cref="Build"/> returns a tree bit-identical to <see cref="MerkleTree.Build"/> over the
/// same bytes (same leaf placement, same pairing).
/// </summary>
public sealed class MerkleStreamBuilder
{
    private readonly int _leafSize;
    private int _leafCount;
    private readonly byte[] _leaf;
    private int _leafFill;
    /// <summary>
    /// Holds 64 leaf hashes before the first doubling.
    /// </summary>
    private byte[] _leafHashes = new byte[2048]; // grows geometrically

    public MerkleStreamBuilder(int leafSize = Magic.MerkleLeafSize)
    {
        if (leafSize <= 0) throw new ArgumentOutOfRangeException(nameof(leafSize), "leafSize must be positive.");
        _leafSize = leafSize;
        _leaf = new byte[leafSize];
    }

    /// <summary>Appends the next contiguous payload bytes.</summary>
    public void Append(ReadOnlySpan<byte> bytes)
    {
        while (!bytes.IsEmpty)
        {
            // Takes only what fits the current leaf, so call boundaries never shift leaf edges.
            int take = Math.Min(_leafSize - _leafFill, bytes.Length);
            bytes[..take].CopyTo(_leaf.AsSpan(_leafFill));
            _leafFill += take;
            bytes = bytes[take..];
            // A full leaf is hashed at once, so only one leaf buffer is ever held.
            if (_leafFill == _leafSize)
            {
                EmitLeaf(_leaf.AsSpan(0, _leafSize));
                _leafFill = 0;
            }
        }
    }

    /// <summary>Finalizes the trailing partial leaf (if any) and builds the shared tree level-walk.</summary>
    public MerkleTree Build()
    {
        // No trailing leaf is emitted when the length is an exact multiple, matching
        // MerkleTree.Build.
        if (_leafFill > 0)
        {
            EmitLeaf(_leaf.AsSpan(0, _leafFill));
            _leafFill = 0;
        }
        // Copied to exact length because BuildFromLeaves keeps the array as level 0.
        return MerkleTree.BuildFromLeaves(_leafHashes.AsSpan(0, _leafCount * Magic.HashLength).ToArray(), _leafCount);
    }

    private void EmitLeaf(ReadOnlySpan<byte> chunk)
    {
        // Doubling keeps appends amortised constant time.
        if ((_leafCount + 1) * Magic.HashLength > _leafHashes.Length)
            Array.Resize(ref _leafHashes, _leafHashes.Length * 2);
        Blake3.Hasher.Hash(chunk).AsSpan().CopyTo(_leafHashes.AsSpan(_leafCount * Magic.HashLength));
        _leafCount++;
    }
}

/*
 * Encodes and decodes the archive's fixed-size header with BinaryPrimitives. WriteTo checks the
 * destination size and hash lengths, zero-fills the span, then writes each field at its offset.
 * ReadFrom checks length, magic, format version and archive kind, in that order, before it reads
 * the remaining fields. Offsets and lengths are returned as stored and are not checked against the
 * file here.
 */
using System.Buffers.Binary;

namespace AlteTro.AssetArchive.Format;

/// <summary>Base archive or an overlay stacked on top of one (header byte <see cref="Magic.ArchiveKindOffset"/>).</summary>
public enum ArchiveKind : byte
{
    /// <summary>
    /// The byte values written at Magic.ArchiveKindOffset; ReadFrom rejects any other value.
    /// </summary>
    Base = 0,
    Overlay = 1,
}

/// <summary>
/// The fixed 256-byte little-endian header: magic at 0, format version at 4, content version at 8,
/// the six region offsets/lengths from 16, merkle root at 64, index hash at 96, archive kind at 128;
/// the rest is reserved zero. The Merkle leaf size is the per-archive constant <see cref="Magic.MerkleLeafSize"/>.
/// </summary>
public sealed class ArchiveHeader
{
    /// <summary>
    /// New headers default to the current format version, which is the only version ReadFrom
    /// accepts.
    /// </summary>
    public ushort FormatVersion { get; init; } = Magic.FormatVersion;
    public uint ContentVersion { get; init; }
    public ulong IndexOffset { get; init; }
    public ulong IndexLength { get; init; }
    public ulong PayloadOffset { get; init; }
    public ulong PayloadLength { get; init; }
    public ulong MerkleOffset { get; init; }
    public ulong MerkleLength { get; init; }
    /// <summary>
    /// WriteTo never serializes this value and ReadFrom never reads it, so it always stays the
    /// Magic constant.
    /// </summary>
    public uint MerkleLeafSize { get; init; } = Magic.MerkleLeafSize;
    /// <summary>
    /// Both hashes default to all-zero arrays of Magic.HashLength bytes; replacing one with an
    /// array of another length makes WriteTo throw.
    /// </summary>
    public byte[] MerkleRoot { get; init; } = new byte[Magic.HashLength];
    public byte[] IndexHash { get; init; } = new byte[Magic.HashLength];
    public ArchiveKind Kind { get; init; }

    public void WriteTo(Span<byte> dest)
    {
        if (dest.Length != Magic.HeaderSize)
            throw new ArgumentException($"Header needs exactly {Magic.HeaderSize} bytes; got {dest.Length}.", nameof(dest));
        if (MerkleRoot.Length != Magic.HashLength || IndexHash.Length != Magic.HashLength)
            throw new InvalidOperationException("Header hashes must be 32 bytes.");
        // Zero-filling first keeps the reserved area and the gaps between fields at zero. Those
        // gaps are bytes 6..7 after the u16 version and 12..15 after the u32 content version.
        dest.Clear();
        Magic.MagicBytes.CopyTo(dest);
        BinaryPrimitives.WriteUInt16LittleEndian(dest[4..], FormatVersion);
        BinaryPrimitives.WriteUInt32LittleEndian(dest[8..], ContentVersion);
        // The six u64 fields occupy bytes 16..63 in order: index, payload and Merkle offsets, each
        // followed by its length.
        BinaryPrimitives.WriteUInt64LittleEndian(dest[16..], IndexOffset);
        BinaryPrimitives.WriteUInt64LittleEndian(dest[24..], IndexLength);
        BinaryPrimitives.WriteUInt64LittleEndian(dest[32..], PayloadOffset);
        BinaryPrimitives.WriteUInt64LittleEndian(dest[40..], PayloadLength);
        BinaryPrimitives.WriteUInt64LittleEndian(dest[48..], MerkleOffset);
        BinaryPrimitives.WriteUInt64LittleEndian(dest[56..], MerkleLength);
        MerkleRoot.CopyTo(dest[64..]);
        IndexHash.CopyTo(dest[Magic.IndexHashOffset..]);
        dest[Magic.ArchiveKindOffset] = (byte)Kind;
    }

    public static ArchiveHeader ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length != Magic.HeaderSize)
            throw new InvalidDataException($"Header must be {Magic.HeaderSize} bytes; got {src.Length}.");
        // Magic is checked before the version, so a foreign file is reported as not an archive
        // rather than as a version mismatch.
        if (!src[..4].SequenceEqual(Magic.MagicBytes))
            throw new InvalidDataException("Not an asset archive (bad magic).");
        ushort version = BinaryPrimitives.ReadUInt16LittleEndian(src[4..]);
        // Equality is required, so both older and newer format versions are refused.
        if (version != Magic.FormatVersion)
            throw new InvalidDataException($"Unsupported archive format version {version}; expected {Magic.FormatVersion}.");
        var kind = (ArchiveKind)src[Magic.ArchiveKindOffset];
        // Enum.IsDefined limits the kind byte to 0 or 1; 2 throws here instead of producing an
        // undefined ArchiveKind.
        if (!Enum.IsDefined(kind))
            throw new InvalidDataException($"Unknown archive kind {(byte)kind}.");
        // The hashes are copied with ToArray, so the header does not keep a reference to the
        // source span's memory.
        return new ArchiveHeader
        {
            FormatVersion = version,
            ContentVersion = BinaryPrimitives.ReadUInt32LittleEndian(src[8..]),
            IndexOffset = BinaryPrimitives.ReadUInt64LittleEndian(src[16..]),
            IndexLength = BinaryPrimitives.ReadUInt64LittleEndian(src[24..]),
            PayloadOffset = BinaryPrimitives.ReadUInt64LittleEndian(src[32..]),
            PayloadLength = BinaryPrimitives.ReadUInt64LittleEndian(src[40..]),
            MerkleOffset = BinaryPrimitives.ReadUInt64LittleEndian(src[48..]),
            MerkleLength = BinaryPrimitives.ReadUInt64LittleEndian(src[56..]),
            MerkleRoot = src.Slice(64, Magic.HashLength).ToArray(),
            IndexHash = src.Slice(Magic.IndexHashOffset, Magic.HashLength).ToArray(),
            Kind = kind,
        };
    }
}

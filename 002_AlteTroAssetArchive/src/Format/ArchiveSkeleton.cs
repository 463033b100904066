namespace AlteTro.AssetArchive.Format;

/// <summary>
/// In-memory pair of decoded <c>.lrar</c> header + parsed index. Carries
/// the raw header and index byte buffers directly so append‑mode rewrites
/// can emit the skeleton without re-encoding (re-encoding would risk
/// byte drift — e.g. <c>ContentVersion</c> or reserved bytes round-tripping
/// through a typed decode and coming back with normalized values).
///
/// <para><b>Pair-validated:</b> the inline <c>MerkleRoot</c> in the
/// 256-byte header is checked against the deserialized tree on load (and
/// the index hash against the index region) so a swapped header/index
/// triplet is rejected. This is an integrity check, not a signature — if a
/// writer rewrites all three together, the check passes.</para>
/// </summary>
public sealed class ArchiveSkeleton
{
    private readonly byte[] _headerBytes;
    private readonly byte[] _indexBytes;
    private readonly byte[] _merkleBytes;

    public ArchiveHeader Header { get; }
    public IReadOnlyList<IndexEntry> Entries { get; }
    public IReadOnlyList<UniqueBlob> UniqueBlobs { get; }
    public MerkleTree Merkle { get; }

    /// <summary>
    /// Original on-disk header bytes from the source archive.
    /// </summary>
    public ReadOnlyMemory<byte> HeaderBytes => _headerBytes;

    /// <summary>
    /// Original on-disk index region bytes, kept as stored.
    /// </summary>
    public ReadOnlyMemory<byte> IndexBytes => _indexBytes;

    /// <summary>
    /// Original on-disk Merkle tree bytes.
    /// </summary>
    public ReadOnlyMemory<byte> MerkleBytes => _merkleBytes;

    /// <summary>
    /// Total length the on-disk .lrar should have if everything's still
    /// consistent: end of the merkle region.
    /// </summary>
    public long LrarFileSize => checked((long)(Header.MerkleOffset + Header.MerkleLength));

    /// <summary>
    /// Total length the on-disk .skel should have: header (256) + index
    /// region + merkle region.
    /// </summary>
    public long SkelFileSize => Magic.HeaderSize + checked((long)(Header.IndexLength + Header.MerkleLength));

    private ArchiveSkeleton(
        byte[] headerBytes,
        byte[] indexBytes,
        byte[] merkleBytes,
        ArchiveHeader header,
        IReadOnlyList<IndexEntry> entries,
        IReadOnlyList<UniqueBlob> uniqueBlobs,
        MerkleTree merkle)
    {
        _headerBytes = headerBytes;
        _indexBytes = indexBytes;
        _merkleBytes = merkleBytes;
        Header = header;
        Entries = entries;
        UniqueBlobs = uniqueBlobs;
        Merkle = merkle;
    }

    /// <summary>
    /// Load a skeleton from raw bytes that span exactly the 256-byte header
    /// + index + merkle region (i.e. a .skel sidecar, not a truncated .lrar).
    /// </summary>
    public static ArchiveSkeleton FromBytes(ReadOnlySpan<byte> skelBytes)
    {
        // Anything shorter than the fixed 256-byte header cannot be decoded at all, so this check
        // runs before the header is read.
        if (skelBytes.Length < Magic.HeaderSize)
            throw new InvalidDataException(".skel byte buffer too short for header.");
        var headerBytes = skelBytes.Slice(0, Magic.HeaderSize).ToArray();
        var header = ArchiveHeader.ReadFrom(headerBytes);

        // The header alone fixes the expected length, so a full .lrar, which also carries the data
        // region, fails here. For example, IndexLength 1000 and MerkleLength 96 require exactly
        // 1352 bytes.
        long expectedSize = checked(Magic.HeaderSize + (long)header.IndexLength + (long)header.MerkleLength);
        if (skelBytes.Length != expectedSize)
        {
            throw new InvalidDataException(
                $".skel byte length {skelBytes.Length} != expected {expectedSize} " +
                $"(header + index + merkle). This may be a full or truncated .lrar; " +
                $"fetch the .skel sidecar instead.");
        }
        // Both lengths must fit in an int to back a span slice or array. Larger values throw
        // OverflowException rather than InvalidDataException.
        int indexLen = checked((int)header.IndexLength);
        int merkleLen = checked((int)header.MerkleLength);
        var indexBytes = skelBytes.Slice(Magic.HeaderSize, indexLen).ToArray();
        // The merkle region starts right after the index in a .skel, so its offset depends on the
        // index length and not on header.MerkleOffset.
        var merkleBytes = skelBytes.Slice(Magic.HeaderSize + indexLen, merkleLen).ToArray();

        return Build(headerBytes, indexBytes, merkleBytes, header);
    }

    /// <summary>
    /// Load a skeleton from a local .lrar file. Reads only the header, index
    /// and merkle region — never touches the data region.
    /// </summary>
    public static ArchiveSkeleton FromLrarFile(string path)
    {
        using var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, useAsync: false);

        var headerBytes = new byte[Magic.HeaderSize];
        ReadExact(fs, headerBytes, ".lrar header");
        var header = ArchiveHeader.ReadFrom(headerBytes);

        // Buffers are sized from header fields before anything is validated, so a corrupt length
        // may allocate a large buffer or overflow before Build rejects it.
        var indexBytes = new byte[checked((int)header.IndexLength)];
        // In a .lrar the regions sit at offsets taken from the header and need not follow one
        // another, so each read seeks to its own position first.
        fs.Position = checked((long)header.IndexOffset);
        ReadExact(fs, indexBytes, ".lrar index");

        var merkleBytes = new byte[checked((int)header.MerkleLength)];
        fs.Position = checked((long)header.MerkleOffset);
        ReadExact(fs, merkleBytes, ".lrar merkle");

        return Build(headerBytes, indexBytes, merkleBytes, header);
    }

    /// <summary>Load a skeleton from a .skel sidecar file.</summary>
    public static ArchiveSkeleton FromSkelFile(string path)
        => FromBytes(File.ReadAllBytes(path));

    /// <summary>
    /// Write the skeleton — header + index + merkle — to a stream. Used by
    /// append-mode rewrite paths.
    /// </summary>
    public void WriteTo(Stream dest)
    {
        // These are the bytes exactly as loaded, written in .skel order. The output length
        // therefore equals SkelFileSize only when the header still matches these buffers.
        dest.Write(_headerBytes);
        dest.Write(_indexBytes);
        dest.Write(_merkleBytes);
    }

    /// <summary>
    /// Both loaders converge here, so the version floor and the two hash checks apply no matter
    /// where the bytes came from.
    /// </summary>
    private static ArchiveSkeleton Build(
        byte[] headerBytes,
        byte[] indexBytes,
        byte[] merkleBytes,
        ArchiveHeader header)
    {
        // ContentVersion floor: archives older than version 5 are rejected.
        if (header.ContentVersion < Magic.MinimumSupportedContentVersion)
        {
            throw new InvalidDataException(
                $"Skeleton ContentVersion={header.ContentVersion} is below the " +
                $"minimum supported version (5). " +
                "Recompile the archive with the current writer.");
        }

        // Pair validation: the index hash in the header should match the
        // actual index region. This is NOT a tamper signature — see the
        // type remarks. It catches accidental corruption and cheap
        // header/index misalignment.
        var indexHash = Blake3.Hasher.Hash(indexBytes);
        // The index is hashed before IndexCodec.Decode runs, so a mismatched index is never
        // parsed.
        if (!indexHash.AsSpan().SequenceEqual(header.IndexHash))
            throw new InvalidDataException("Skeleton index hash mismatch (header vs index region) — index corrupt or tampered.");

        // Decoding takes PayloadLength from the header, which ties entry bounds to this particular
        // header.
        var (entries, uniqueBlobs) = IndexCodec.Decode(indexBytes, header.PayloadLength);

        // Merkle pair-validation: header.MerkleRoot must equal the
        // deserialized tree's root so a swapped header/index/merkle
        // triplet fails here.
        var merkle = MerkleTree.Deserialize(merkleBytes);
        // Comparing roots binds the merkle region to the header in the same way the index hash
        // binds the index. Together the two checks reject mixing regions from different archives.
        if (!merkle.Root.SequenceEqual(header.MerkleRoot))
            throw new InvalidDataException("Skeleton merkle root mismatch (header vs serialized tree).");

        return new ArchiveSkeleton(headerBytes, indexBytes, merkleBytes, header, entries, uniqueBlobs, merkle);
    }

    /// <summary>
    /// A short read is turned into InvalidDataException, so truncated files surface with the same
    /// exception type as other format errors.
    /// </summary>
    private static void ReadExact(Stream stream, byte[] buffer, string sourceLabel)
    {
        try
        {
            stream.ReadExactly(buffer, 0, buffer.Length);
        }
        catch (EndOfStreamException ex)
        {
            throw new InvalidDataException(
                $"{sourceLabel}: file truncated before reading {buffer.Length} bytes.", ex);
        }
    }
}

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Per-blob bookkeeping.
/// Backed by BLAKE3 content hashing for blob identity.
/// </summary>
/// <param name="PayloadOffset">Byte offset into MAIN.bin (relative to payload region start).</param>
/// <param name="UncompressedLength">Bytes after decompression.</param>
/// <param name="CompressedLength">0 if the blob is stored uncompressed.</param>
/// <param name="BlobHash">32-byte BLAKE3 of the uncompressed payload.</param>
public readonly record struct BlobRow(
    ulong PayloadOffset,
    uint UncompressedLength,
    uint CompressedLength,
    byte[] BlobHash)
{
    /// <summary>
    /// A CompressedLength of 0 means stored, so a compressed blob cannot record 0. Record equality
    /// compares BlobHash by array reference, not by its contents.
    /// </summary>
    public bool IsCompressed => CompressedLength != 0;

    /// <summary>Bytes consumed on disk (compressed if compressed, otherwise uncompressed).</summary>
    public uint OnDiskLength => IsCompressed ? CompressedLength : UncompressedLength;
}

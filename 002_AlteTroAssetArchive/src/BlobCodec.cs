using System;
using System.IO;
using ZstdSharp;

namespace AlteTro.AssetArchive;

/// <summary>
/// Thin zstd wrapper used by both the <c>lrar</c> COMPILE path and the game
/// client boot path. Compression level is 6.
/// Decompression is size-capped: blobs read out of the archive are already
/// BLAKE3-verified, but the cap is defense-in-depth against a hash collision
/// or a future producer bug sending us an unbounded payload.
/// </summary>
public static class BlobCodec
{
    /// <summary>
    /// Compression level used for every archive blob.
    /// </summary>
    public const int ZstdLevel = 6;

    /// <summary>
    /// Output is a standard zstd frame at ZstdLevel; the same bytes always decode through
    /// Decompress as long as the cap is at least the input length.
    /// </summary>
    public static byte[] Compress(ReadOnlySpan<byte> decompressed)
    {
        using var compressor = new Compressor(ZstdLevel);
        return compressor.Wrap(decompressed).ToArray();
    }

    /// <summary>
    /// Decompress with a hard output cap. ZstdSharp throws when the
    /// decoded size exceeds <paramref name="maxDecompressedLen"/>, which we
    /// translate into an <see cref="InvalidDataException"/> so the existing
    /// loader's archive-failure path handles it.
    /// </summary>
    public static byte[] Decompress(ReadOnlySpan<byte> compressed, int maxDecompressedLen)
    {
        try
        {
            using var decompressor = new Decompressor();
            // The cap bounds the output buffer, so a blob that claims or expands past
            // maxDecompressedLen fails here instead of allocating without limit.
            return decompressor.Unwrap(compressed, maxDecompressedLen).ToArray();
        }
        // The zstd / .NET decompressor boundary: ZstdSharp (and the BCL under it) can
        // throw almost anything for malformed or oversized input. This catch translates
        // any such failure into InvalidDataException, which the loader handles as an
        // archive-failure case.
        catch (Exception ex) when (ex is not OutOfMemoryException)
        {
            // The original exception stays as InnerException, so callers matching on
            // InvalidDataException still keep the zstd detail for logs.
            throw new InvalidDataException("malformed or oversized compressed blob: " + ex.Message, ex);
        }
    }
}

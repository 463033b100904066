using ZstdSharp;

namespace AlteTro.AssetArchive;

/// <summary>
/// Encodes a decompressed asset payload for its on-disk archive blob slot.
/// </summary>
public static class PayloadBlobCodec
{
    /// <param name="decompressed">Decompressed asset bytes.</param>
    /// <param name="zstdLevel">Zstd compression level.</param>
    public static Encoded Encode(byte[] decompressed, int zstdLevel = BlobCodec.ZstdLevel)
    {
        using var compressor = new Compressor(zstdLevel);
        byte[] compressed = compressor.Wrap(decompressed).ToArray();
        // Strictly smaller only: a 100-byte payload that compresses to 100 bytes is stored raw, so
        // incompressible assets never grow on disk.
        bool useCompressed = compressed.Length < decompressed.Length;
        return useCompressed
            ? new Encoded(compressed, (uint)decompressed.Length, (uint)compressed.Length)
            : new Encoded(decompressed, (uint)decompressed.Length, 0);
    }

    public readonly record struct Encoded(byte[] OnDisk, uint UncompressedLength, uint CompressedLength)
    {
        public bool IsCompressed => CompressedLength != 0;
    }
}

using System;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload layout for <see cref="AssetKinds.AnchoredSprite"/>.
/// Plain multi-pixel sprite with an anchor offset.
///
/// Layout:
///   [0..1]   u16 width                  (pixels)
///   [2..3]   u16 height                 (pixels)
///   [4..5]   int16 anchorX              (offset from sprite top-left to the
///                                        logical anchor)
///   [6..7]   int16 anchorY              (same, vertical)
///   [8..]    RGBA8 pixels, row-major  (width * height * 4 bytes)
/// </summary>
public sealed record AnchoredSprite(
    int Width,
    int Height,
    int AnchorX,
    int AnchorY,
    byte[] RgbaPixels)
{
    /// <summary>
    /// Per-instance equality on scalars + pixel-content comparison; the
    /// built-in record equality compares byte[] references.
    /// </summary>
    public bool Equals(AnchoredSprite? other)
        => other is not null
        && Width == other.Width
        && Height == other.Height
        && AnchorX == other.AnchorX
        && AnchorY == other.AnchorY
        && RgbaPixels.AsSpan().SequenceEqual(other.RgbaPixels);

    /// <summary>
    /// Hashes the pixel length, not the pixel content. Equal sprites always have equal lengths, so
    /// this stays consistent with Equals and stays cheap.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(Width, Height, AnchorX, AnchorY, RgbaPixels.Length);

    public void WriteTo(Stream stream)
    {
        Span<byte> hdr = stackalloc byte[8];
        // The checked casts throw OverflowException before anything reaches the stream. Width and
        // height must fit 0..65535, and the anchors must fit -32768..32767.
        System.Buffers.Binary.BinaryPrimitives.WriteUInt16LittleEndian(hdr[..2], checked((ushort)Width));
        System.Buffers.Binary.BinaryPrimitives.WriteUInt16LittleEndian(hdr[2..4], checked((ushort)Height));
        System.Buffers.Binary.BinaryPrimitives.WriteInt16LittleEndian(hdr[4..6], checked((short)AnchorX));
        System.Buffers.Binary.BinaryPrimitives.WriteInt16LittleEndian(hdr[6..8], checked((short)AnchorY));
        stream.Write(hdr);
        stream.Write(RgbaPixels);
    }

    public static AnchoredSprite ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 8)
            throw new InvalidDataException("AnchoredSprite payload underflow.");

        ushort w = System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(src[..2]);
        ushort h = System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(src[2..4]);
        short anchorX = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(src[4..6]);
        short anchorY = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(src[6..8]);
        // This is computed in long because 65535 x 65535 x 4 exceeds int range. For example, 16x16
        // gives 1024 pixel bytes, so the payload must be exactly 1032 bytes.
        long expected = (long)w * h * 4;

        // The length must match exactly, so trailing bytes are rejected as well as short input.
        if (src.Length - 8 != expected)
            throw new InvalidDataException(
                $"AnchoredSprite payload length mismatch: header says {w}x{h} ({expected} bytes), " +
                $"but {src.Length - 8} bytes follow.");

        return new AnchoredSprite(w, h, anchorX, anchorY, src[8..].ToArray());
    }
}

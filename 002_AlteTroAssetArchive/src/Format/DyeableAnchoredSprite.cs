/*
 * Serializes and parses a sprite payload made of a little-endian header, RGBA pixels, a one-byte
 * mask flag and an optional one-byte-per-pixel dye mask, with equality that compares the arrays'
 * contents. WriteTo checks that the array lengths match the dimensions before writing anything, so
 * a rejected sprite leaves the stream untouched. ReadFrom requires the span to hold exactly one
 * payload and rejects both short input and trailing bytes. For a 2x3 sprite the payload is 8 + 24
 * + 1 = 33 bytes without a mask and 39 bytes with one.
 */
using System;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload layout for <see cref="AssetKinds.DyeableAnchoredSprite"/>.
/// An <see cref="AnchoredSprite"/> with an optional
/// parallel per-pixel dye mask.
///
/// Layout:
///   [0..1]   u16 width                  (pixels)
///   [2..3]   u16 height                 (pixels)
///   [4..5]   int16 anchorX
///   [6..7]   int16 anchorY              (same anchor semantics as
///                                        AnchoredSprite)
///   [8..]    RGBA8 pixels, row-major  (width * height * 4 bytes)
///   then:
///   [..]     u8 hasDyeMask               (0 or 1)
///   [..]     byte[width*height]          (only when hasDyeMask == 1)
/// </summary>
public sealed record DyeableAnchoredSprite(
    int Width,
    int Height,
    int AnchorX,
    int AnchorY,
    byte[] RgbaPixels,
    byte[]? DyeMask)
{
    /// <summary>Content equality over scalars + pixel/mask arrays.</summary>
    public bool Equals(DyeableAnchoredSprite? other)
        => other is not null
        && Width == other.Width
        && Height == other.Height
        && AnchorX == other.AnchorX
        && AnchorY == other.AnchorY
        && RgbaPixels.AsSpan().SequenceEqual(other.RgbaPixels)
        && MaskEquals(DyeMask, other.DyeMask);

    private static bool MaskEquals(byte[]? a, byte[]? b)
    {
        // Null and an empty mask are distinct: only two nulls match, so a sprite without a mask
        // never equals one with a zero-length mask.
        if (a is null && b is null) return true;
        if (a is null || b is null) return false;
        return a.AsSpan().SequenceEqual(b);
    }

    /// <summary>
    /// Uses array lengths rather than contents so it stays consistent with Equals, and -1 keeps a
    /// missing mask apart from an empty one.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(Width, Height, AnchorX, AnchorY, RgbaPixels.Length, DyeMask?.Length ?? -1);

    public void WriteTo(Stream stream)
    {
        int expectedPixels = Width * Height * 4;
        if (RgbaPixels.Length != expectedPixels)
            throw new InvalidOperationException(
                $"DyeableAnchoredSprite pixel length {RgbaPixels.Length} doesn't match " +
                $"{Width}x{Height} ({expectedPixels}).");
        if (DyeMask is not null && DyeMask.Length != Width * Height)
            throw new InvalidOperationException(
                $"DyeableAnchoredSprite mask length {DyeMask.Length} doesn't match " +
                $"{Width}x{Height} ({Width * Height}).");

        // The checked casts throw OverflowException for widths or heights outside 0..65535 and
        // anchors outside the int16 range, instead of silently truncating them.
        Span<byte> hdr = stackalloc byte[8];
        System.Buffers.Binary.BinaryPrimitives.WriteUInt16LittleEndian(hdr[..2], checked((ushort)Width));
        System.Buffers.Binary.BinaryPrimitives.WriteUInt16LittleEndian(hdr[2..4], checked((ushort)Height));
        System.Buffers.Binary.BinaryPrimitives.WriteInt16LittleEndian(hdr[4..6], checked((short)AnchorX));
        System.Buffers.Binary.BinaryPrimitives.WriteInt16LittleEndian(hdr[6..8], checked((short)AnchorY));
        stream.Write(hdr);
        stream.Write(RgbaPixels);
        stream.WriteByte(DyeMask is null ? (byte)0 : (byte)1);
        if (DyeMask is not null) stream.Write(DyeMask);
    }

    public static DyeableAnchoredSprite ReadFrom(ReadOnlySpan<byte> src)
    {
        // Nine bytes is the smallest valid payload: the header of a 0x0 sprite plus the mask flag.
        if (src.Length < 9)
            throw new InvalidDataException("DyeableAnchoredSprite payload underflow.");

        ushort w = System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(src[..2]);
        ushort h = System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(src[2..4]);
        short anchorX = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(src[4..6]);
        short anchorY = System.Buffers.Binary.BinaryPrimitives.ReadInt16LittleEndian(src[6..8]);

        // Computed in long because 65535 x 65535 x 4 exceeds the int range; passing this check
        // also keeps the later w * h within int.
        long pixelBytes = (long)w * h * 4;
        if (pixelBytes > int.MaxValue)
            throw new InvalidDataException($"DyeableAnchoredSprite dimensions {w}x{h} overflow int range ({pixelBytes} pixel bytes).");

        int pixelBytesInt = (int)pixelBytes;
        if (src.Length < 8 + pixelBytesInt + 1)
            throw new InvalidDataException(
                $"DyeableAnchoredSprite payload too short for {w}x{h} ({pixelBytesInt} pixel bytes + flag).");

        var pixels = src.Slice(8, pixelBytesInt).ToArray();
        byte hasDyeMask = src[8 + pixelBytesInt];
        byte[]? mask = null;

        // Counts the bytes left after the flag; the mask branch needs exactly w * h of them, for
        // example 6 for a 2x3 sprite.
        int remaining = src.Length - 8 - pixelBytesInt - 1;
        if (hasDyeMask == 0)
        {
            if (remaining != 0)
                throw new InvalidDataException(
                    $"DyeableAnchoredSprite says hasDyeMask=0 but has {remaining} trailing bytes.");
        }
        else if (hasDyeMask == 1)
        {
            if (remaining != w * h)
                throw new InvalidDataException(
                    $"DyeableAnchoredSprite says hasDyeMask=1 but trailing mask length is {remaining}, " +
                    $"expected {w * h}.");
            // Slice the trailing width*height bytes as the dye mask.
            mask = src.Slice(8 + pixelBytesInt + 1, w * h).ToArray();
        }
        else
        {
            // Flag values other than 0 and 1 are rejected rather than read as true.
            throw new InvalidDataException(
                $"DyeableAnchoredSprite hasDyeMask must be 0 or 1; got {hasDyeMask}.");
        }
        return new DyeableAnchoredSprite(w, h, anchorX, anchorY, pixels, mask);
    }
}

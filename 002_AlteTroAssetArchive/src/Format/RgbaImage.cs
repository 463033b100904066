/*
 * Holds an uncompressed RGBA8 image and serializes it behind a 4-byte header. Equality compares
 * pixel content instead of array references. The hash uses only the dimensions and the pixel
 * length, so images that compare equal also hash equal.
 */
using System.Buffers.Binary;

namespace AlteTro.AssetArchive.Format;

/// <summary>Plain RGBA8 image payload: u16 width, u16 height, then width*height*4 pixel bytes.</summary>
public sealed record RgbaImage(int Width, int Height, byte[] RgbaPixels)
{
    public bool Equals(RgbaImage? other)
        => other is not null && Width == other.Width && Height == other.Height
        && RgbaPixels.AsSpan().SequenceEqual(other.RgbaPixels);

    /// <summary>
    /// Pixel bytes are left out of the hash, so equally sized images collide, but Equals still
    /// tells them apart.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Width, Height, RgbaPixels.Length);

    public void WriteTo(Stream stream)
    {
        // The long multiplication keeps large sizes from overflowing int; for example, a 2x3 image
        // must carry exactly 24 bytes, making a 28-byte payload.
        if (RgbaPixels.Length != (long)Width * Height * 4)
            throw new InvalidOperationException($"RgbaImage {Width}x{Height} needs {Width * Height * 4} bytes; has {RgbaPixels.Length}.");
        Span<byte> hdr = stackalloc byte[4];
        // The checked casts throw OverflowException for a width or height above 65535, which the
        // u16 header cannot hold.
        BinaryPrimitives.WriteUInt16LittleEndian(hdr, checked((ushort)Width));
        BinaryPrimitives.WriteUInt16LittleEndian(hdr[2..], checked((ushort)Height));
        stream.Write(hdr);
        stream.Write(RgbaPixels);
    }

    public static RgbaImage ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 4)
            throw new InvalidDataException("RgbaImage payload underflow.");
        int w = BinaryPrimitives.ReadUInt16LittleEndian(src);
        int h = BinaryPrimitives.ReadUInt16LittleEndian(src[2..]);
        // An exact match is required, so both trailing bytes and short payloads are rejected.
        if (src.Length - 4 != (long)w * h * 4)
            throw new InvalidDataException($"RgbaImage payload length mismatch: {w}x{h} needs {(long)w * h * 4} bytes, {src.Length - 4} follow.");
        return new RgbaImage(w, h, src[4..].ToArray());
    }
}

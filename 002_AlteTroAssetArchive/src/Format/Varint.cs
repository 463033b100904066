namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Unsigned LEB128 varint helpers: least significant 7 bits first, a set high bit means another
/// byte follows.
/// </summary>
public static class Varint
{
    /// <summary>A 64-bit value needs at most ceil(64/7) = 10 bytes.</summary>
    public const int MaxBytes = 10;

    /// <summary>Encode into <paramref name="dest"/>; returns the number of bytes written (1..10).</summary>
    public static int Write(ulong value, Span<byte> dest)
    {
        // Example: 300 (0x12C) writes 0xAC then 0x02; dest must hold up to MaxBytes bytes or
        // indexing throws.
        int i = 0;
        while (value >= 0x80UL)
        {
            // The byte cast keeps only the low 8 bits, so this stores the low 7 value bits with
            // the continuation bit set.
            dest[i++] = (byte)(value | 0x80UL);
            value >>= 7;
        }
        // The last byte is below 0x80, so its high bit is clear and it ends the encoding; zero
        // encodes as a single 0x00 byte.
        dest[i++] = (byte)value;
        return i;
    }

    public static void Write(ulong value, Stream stream)
    {
        // MaxBytes always fits a full ulong encoding, so the span Write never runs past this
        // buffer.
        Span<byte> buf = stackalloc byte[MaxBytes];
        int n = Write(value, buf);
        stream.Write(buf[..n]);
    }

    /// <summary>Decode from the front of <paramref name="src"/>; <paramref name="consumed"/> reports how many bytes were used.</summary>
    public static ulong Read(ReadOnlySpan<byte> src, out int consumed)
    {
        ulong value = 0;
        int shift = 0;
        int i = 0;
        while (true)
        {
            if (i >= src.Length) throw new InvalidDataException("Truncated varint.");
            byte b = src[i++];
            // At shift 63 only bit 0 of the payload fits in a ulong; higher bits of that tenth
            // byte are shifted out and dropped.
            value |= (ulong)(b & 0x7F) << shift;
            if ((b & 0x80) == 0) break;
            shift += 7;
            // Stops an eleventh byte from being read, because shifting by 64 or more would not add
            // bits in any meaningful way.
            if (shift > 63) throw new InvalidDataException("Varint exceeds 64 bits.");
        }
        consumed = i;
        return value;
    }

    /// <summary>Decode one varint from a stream, consuming exactly its bytes.</summary>
    public static ulong Read(Stream stream)
    {
        ulong value = 0;
        int shift = 0;
        while (true)
        {
            int b = stream.ReadByte();
            if (b < 0) throw new InvalidDataException("Truncated varint at end of stream.");
            // ReadByte returns -1 at end of stream; that case has already thrown, so b is 0..255
            // here.
            value |= (ulong)(b & 0x7F) << shift;
            if ((b & 0x80) == 0) break;
            shift += 7;
            if (shift > 63) throw new InvalidDataException("Varint exceeds 64 bits.");
        }
        return value;
    }
}

using System;
using System.Buffers.Binary;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// One frame in an <see cref="EffectPayload"/>. RGBA8 pixels, tightly packed
/// (width * height * 4 bytes).
/// </summary>
public sealed record EffectFramePayload(
    int Width,
    int Height,
    int CenterX,
    int CenterY,
    byte[] RgbaPixels)
{
    // Pixels compare by content; the hash uses the pixel buffer length only.
    public bool Equals(EffectFramePayload? other) =>
        other is not null
        && Width == other.Width
        && Height == other.Height
        && CenterX == other.CenterX
        && CenterY == other.CenterY
        && RgbaPixels.AsSpan().SequenceEqual(other.RgbaPixels);

    public override int GetHashCode() =>
        HashCode.Combine(Width, Height, CenterX, CenterY, RgbaPixels.Length);
}

/// <summary>
/// Payload for an Effect row: a multi-frame pixel-buffer animation with a
/// blend mode and a frame interval.
///
/// Payload schema version is pinned at 1 in the header (offset 0)
/// so the client can reject payloads from a future archive it doesn't
/// understand. Schema version is NOT derived from the archive kind.
/// </summary>
public sealed record EffectPayload(
    int FrameIntervalMs,
    EffectBlend BlendMode,
    EffectFramePayload[] Frames)
{
    // Frames compare by content; the hash uses the frame count only.
    public bool Equals(EffectPayload? other) =>
        other is not null
        && FrameIntervalMs == other.FrameIntervalMs
        && BlendMode == other.BlendMode
        && Frames.AsSpan().SequenceEqual(other.Frames);

    /// <summary>
    /// Equal payloads always have equal frame counts, so this hash stays consistent with Equals.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(FrameIntervalMs, BlendMode, Frames.Length);

    public void WriteTo(Stream stream)
    {
        // Header layout: schema u16, interval u16, blend byte, reserved byte, then frame count
        // u16, all little-endian.
        Span<byte> header = stackalloc byte[8];
        BinaryPrimitives.WriteUInt16LittleEndian(header[0..2], 1); // Schema version
        // Checked casts throw OverflowException for values outside 0..65535 rather than writing
        // truncated values.
        BinaryPrimitives.WriteUInt16LittleEndian(header[2..4], checked((ushort)FrameIntervalMs));
        header[4] = (byte)BlendMode;
        header[5] = 0; // reserved
        BinaryPrimitives.WriteUInt16LittleEndian(header[6..8], checked((ushort)Frames.Length));
        stream.Write(header);

        Span<byte> frameHeader = stackalloc byte[12];
        foreach (var frame in Frames)
        {
            int expectedLength = frame.Width * frame.Height * 4;
            if (frame.RgbaPixels.Length != expectedLength)
            {
                throw new InvalidOperationException(
                    $"EffectFramePayload pixel length {frame.RgbaPixels.Length} " +
                    $"doesn't match {frame.Width}x{frame.Height} ({expectedLength}).");
            }

            BinaryPrimitives.WriteUInt16LittleEndian(frameHeader[0..2], checked((ushort)frame.Width));
            BinaryPrimitives.WriteUInt16LittleEndian(frameHeader[2..4], checked((ushort)frame.Height));
            BinaryPrimitives.WriteInt16LittleEndian(frameHeader[4..6], checked((short)frame.CenterX));
            BinaryPrimitives.WriteInt16LittleEndian(frameHeader[6..8], checked((short)frame.CenterY));
            // This length is derivable from width and height, but the reader requires it and
            // rejects any mismatch.
            BinaryPrimitives.WriteUInt32LittleEndian(frameHeader[8..12], checked((uint)expectedLength));
            stream.Write(frameHeader);

            // Spans over a heap byte[] coerce through ReadOnlySpan<byte> to
            // Stream.Write's ReadOnlySpan<byte> overload — no copy.
            stream.Write(frame.RgbaPixels);
        }
    }

    public static EffectPayload ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 8)
            throw new InvalidDataException("EffectPayload header underflow.");

        ushort schemaVersion = BinaryPrimitives.ReadUInt16LittleEndian(src[0..2]);
        // The version is tested before any other field is interpreted, so an unknown schema never
        // gets partially parsed.
        if (schemaVersion != 1)
        {
            throw new InvalidDataException(
                $"Unsupported Effect payload schema {schemaVersion}.");
        }

        ushort intervalMs = BinaryPrimitives.ReadUInt16LittleEndian(src[2..4]);
        var blend = (EffectBlend)src[4];
        // Byte 5 (reserved) is not read. With zero frames the payload is exactly these 8 bytes.
        ushort frameCount = BinaryPrimitives.ReadUInt16LittleEndian(src[6..8]);

        var frames = new EffectFramePayload[frameCount];
        int cursor = 8;

        for (int i = 0; i < frameCount; i++)
        {
            if (src.Length - cursor < 12)
                throw new InvalidDataException(
                    $"EffectPayload frame {i} header underflow at offset {cursor}.");

            ushort fw = BinaryPrimitives.ReadUInt16LittleEndian(src[cursor..(cursor + 2)]);
            ushort fh = BinaryPrimitives.ReadUInt16LittleEndian(src[(cursor + 2)..(cursor + 4)]);
            short cx = BinaryPrimitives.ReadInt16LittleEndian(src[(cursor + 4)..(cursor + 6)]);
            short cy = BinaryPrimitives.ReadInt16LittleEndian(src[(cursor + 6)..(cursor + 8)]);
            // A declared length above int.MaxValue throws OverflowException here, not
            // InvalidDataException.
            int rgbaLen = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(src[(cursor + 8)..(cursor + 12)]));
            cursor += 12;

            // The product is taken as long because 65535 * 65535 * 4 is about 17.2 billion, which
            // exceeds int.
            if (rgbaLen != (long)fw * fh * 4)
            {
                throw new InvalidDataException(
                    $"EffectPayload frame {i}: declared rgba length {rgbaLen} != {fw}x{fh}*4.");
            }
            // Comparing the remaining byte count avoids computing cursor + rgbaLen, which could
            // overflow int.
            if (src.Length - cursor < rgbaLen)
            {
                throw new InvalidDataException(
                    $"EffectPayload frame {i}: pixel buffer underflow ({src.Length - cursor} < {rgbaLen}).");
            }

            // ToArray copies the pixels, so the frame does not alias the caller's buffer.
            frames[i] = new EffectFramePayload(fw, fh, cx, cy,
                src.Slice(cursor, rgbaLen).ToArray());
            cursor += rgbaLen;
        }

        // The payload must be consumed exactly. For example, one 2x2 frame is 8 + 12 + 16 = 36
        // bytes.
        if (cursor != src.Length)
        {
            throw new InvalidDataException(
                $"EffectPayload trailing bytes: consumed {cursor}, total {src.Length}.");
        }

        return new EffectPayload(intervalMs, blend, frames);
    }
}

using System;
using System.Buffers.Binary;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload for an AudioClip row: the raw MP3 bytes, prefixed with their
/// length.
/// </summary>
public sealed record AudioPayload(byte[] Mp3Bytes)
{
    // Bytes compare by content; the hash uses the length only.
    public bool Equals(AudioPayload? other) =>
        other is not null
        && Mp3Bytes.AsSpan().SequenceEqual(other.Mp3Bytes);

    /// <summary>
    /// Equal payloads always have equal lengths, so this hash stays consistent with Equals.
    /// </summary>
    public override int GetHashCode() => Mp3Bytes.Length;

    public void WriteTo(Stream stream)
    {
        Span<byte> lenBuf = stackalloc byte[4];
        BinaryPrimitives.WriteUInt32LittleEndian(lenBuf, checked((uint)Mp3Bytes.Length));
        stream.Write(lenBuf);
        stream.Write(Mp3Bytes);
    }

    public static AudioPayload ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 4)
            throw new InvalidDataException("AudioPayload header underflow.");

        // A length above int.MaxValue throws OverflowException.
        int len = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(src[0..4]));
        // The length must match exactly, so trailing bytes are rejected. An empty clip is 4 bytes.
        if (src.Length - 4 != len)
        {
            throw new InvalidDataException(
                $"AudioPayload length mismatch: header says {len} bytes, " +
                $"but {src.Length - 4} bytes follow.");
        }

        // The copy keeps the payload independent of the source buffer.
        return new AudioPayload(src.Slice(4).ToArray());
    }
}

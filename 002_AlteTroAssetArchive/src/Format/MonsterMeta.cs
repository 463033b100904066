using System;
using System.Buffers.Binary;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Deterministic serialisation of a monster's metadata blob.
///
/// <para>v1 layout (little-endian): one <c>u16</c>, the monster's walk frame count.</para>
/// </summary>
public sealed record MonsterMeta(int WalkFrameCount)
{
    public void WriteTo(Stream stream)
    {
        Span<byte> buf = stackalloc byte[2];
        // The checked cast throws OverflowException for counts outside 0..65535 instead of
        // silently truncating them.
        BinaryPrimitives.WriteUInt16LittleEndian(buf, checked((ushort)WalkFrameCount));
        stream.Write(buf);
    }

    public static MonsterMeta ReadFrom(ReadOnlySpan<byte> src)
    {
        // The payload must be exactly 2 bytes, so a short or padded payload is rejected.
        if (src.Length != 2)
            throw new InvalidDataException($"MonsterMeta payload must be 2 bytes; got {src.Length}.");
        return new MonsterMeta(BinaryPrimitives.ReadUInt16LittleEndian(src));
    }
}

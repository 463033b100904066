/*
 * Writes a tile animation as a 5-byte header (a one-byte frame count, then the duration as a
 * little-endian uint32) followed by each tile id as a little-endian uint16, and ReadFrom parses
 * that same layout back. ReadFrom needs a span holding exactly one payload.
 */
using System;
using System.Buffers.Binary;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload for a TileAnim row: a list of ushort tile indices (at most 255
/// frames) and one frame duration shared by every frame.
/// </summary>
public sealed record TileAnimationPayload(
    ushort[] FrameTileIds,
    uint FrameDurationMs)
{
    // Arrays compare by content; the hash uses the frame count only.
    public bool Equals(TileAnimationPayload? other) =>
        other is not null
        && FrameDurationMs == other.FrameDurationMs
        && FrameTileIds.AsSpan().SequenceEqual(other.FrameTileIds);

    /// <summary>
    /// Records that are equal have equal arrays and so equal lengths, which keeps this hash
    /// consistent with Equals.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(FrameDurationMs, FrameTileIds.Length);

    public void WriteTo(Stream stream)
    {
        // The count must fit in the single header byte; 256 frames would otherwise be written as
        // 0.
        if (FrameTileIds.Length > byte.MaxValue)
        {
            throw new InvalidOperationException(
                $"TileAnimationPayload has {FrameTileIds.Length} frames; " +
                $"max is {byte.MaxValue}.");
        }

        Span<byte> lenBuf = stackalloc byte[5];
        lenBuf[0] = (byte)FrameTileIds.Length;
        BinaryPrimitives.WriteUInt32LittleEndian(lenBuf[1..], FrameDurationMs);
        stream.Write(lenBuf);

        Span<byte> frame = stackalloc byte[2];
        foreach (var tileId in FrameTileIds)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(frame, tileId);
            stream.Write(frame);
        }
    }

    public static TileAnimationPayload ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 5)
            throw new InvalidDataException("TileAnimationPayload header underflow.");

        byte frameCount = src[0];
        uint frameDurationMs = BinaryPrimitives.ReadUInt32LittleEndian(src[1..5]);

        // For example, 3 frames need 5 + 3*2 = 11 bytes. Any other length, trailing bytes
        // included, is rejected.
        int expectedLength = 5 + frameCount * 2;
        if (src.Length != expectedLength)
        {
            throw new InvalidDataException(
                $"TileAnimationPayload length mismatch: header says {frameCount} frames " +
                $"(expected {expectedLength} bytes), but payload is {src.Length} bytes.");
        }

        var frames = new ushort[frameCount];
        // A count of zero gives an empty array and skips the loop.
        var body = src[5..];
        for (int i = 0; i < frameCount; i++)
            frames[i] = BinaryPrimitives.ReadUInt16LittleEndian(body.Slice(i * 2, 2));

        return new TileAnimationPayload(frames, frameDurationMs);
    }
}

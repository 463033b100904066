/*
 * Writes one length-prefixed frame per call, matching FrameReader's format.
 */
using System.Buffers;
using System.Buffers.Binary;

namespace AlteTro.Networking.Codec;

internal sealed class FrameWriter
{
    private readonly Stream _stream;

    public FrameWriter(Stream stream)
    {
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
    }

    public async ValueTask WriteAsync(ReadOnlyMemory<byte> payload, CancellationToken ct)
    {
        var total = payload.Length + FrameCodec.LengthPrefixBytes;
        // The pooled array may be longer than total, so every use slices to total; the finally
        // returns it even when the write fails or is cancelled.
        var buffer = ArrayPool<byte>.Shared.Rent(total);
        try
        {
            BinaryPrimitives.WriteUInt32BigEndian(
                buffer.AsSpan(0, FrameCodec.LengthPrefixBytes), (uint)payload.Length);
            payload.Span.CopyTo(buffer.AsSpan(FrameCodec.LengthPrefixBytes));
            // One write call carries prefix and payload together.
            await _stream.WriteAsync(buffer.AsMemory(0, total), ct);
        }
        finally
        {
            ArrayPool<byte>.Shared.Return(buffer);
        }
    }
}

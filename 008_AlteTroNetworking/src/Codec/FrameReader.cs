/*
 * Reads frames written by FrameWriter: a big-endian 32-bit length prefix, then that many payload
 * bytes. ReadAsync fills the prefix, enforces the size cap, then fills a new payload array, using
 * ReadExactAsync to loop over partial reads.
 */
using System.Buffers.Binary;

namespace AlteTro.Networking.Codec;

internal sealed class FrameReader
{
    private readonly Stream _stream;
    private readonly uint _maxFrameBytes;
    /// <summary>
    /// Reused for every prefix, so ReadAsync calls on one instance must not overlap.
    /// </summary>
    private readonly byte[] _lengthBuffer = new byte[FrameCodec.LengthPrefixBytes];

    public FrameReader(Stream stream, uint maxFrameBytes)
    {
        _stream = stream ?? throw new ArgumentNullException(nameof(stream));
        _maxFrameBytes = maxFrameBytes;
    }

    public async ValueTask<byte[]?> ReadAsync(CancellationToken ct)
    {
        // False here means the stream ended cleanly between frames, so null signals end of input;
        // ending partway through the prefix throws instead.
        if (!await ReadExactAsync(_lengthBuffer, ct))
        {
            return null;
        }

        var length = BinaryPrimitives.ReadUInt32BigEndian(_lengthBuffer);
        if (length > _maxFrameBytes)
        {
            throw new InvalidDataException(
                $"Frame length {length} exceeds max {_maxFrameBytes}.");
        }

        var payload = new byte[(int)length];
        if (length > 0 && !await ReadExactAsync(payload, ct))
        {
            throw new EndOfStreamException("Stream ended mid-frame.");
        }
        return payload;
    }

    private async ValueTask<bool> ReadExactAsync(Memory<byte> buffer, CancellationToken ct)
    {
        var read = 0;
        while (read < buffer.Length)
        {
            var n = await _stream.ReadAsync(buffer.Slice(read), ct);
            if (n == 0)
            {
                if (read == 0)
                {
                    return false;
                }
                throw new EndOfStreamException();
            }
            read += n;
        }
        return true;
    }
}

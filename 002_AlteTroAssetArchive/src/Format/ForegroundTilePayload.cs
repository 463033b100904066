/*
 * Serializes a foreground tile as one blend-flag byte followed directly by an RgbaImage payload,
 * and parses it back by splitting off that first byte.
 */
using System;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload layout for <see cref="AssetKinds.ForegroundTile"/>:
///
///   [0]    u8 screenBlend (0 or 1)
///   [1..]  the <see cref="RgbaImage"/> payload.
/// </summary>
public sealed record ForegroundTilePayload(
    RgbaImage Image,
    bool      ScreenBlend)
{
    public void WriteTo(Stream stream)
    {
        stream.WriteByte((byte)(ScreenBlend ? 1 : 0));
        Image.WriteTo(stream);
    }

    public static ForegroundTilePayload ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 1)
            throw new InvalidDataException("ForegroundTilePayload underflow.");
        // Any nonzero byte reads as true, though WriteTo only emits 0 or 1.
        bool screenBlend = src[0] != 0;
        var image = RgbaImage.ReadFrom(src[1..]);
        return new ForegroundTilePayload(image, screenBlend);
    }
}

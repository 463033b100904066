namespace AlteTro.Networking.Codec;

/// <summary>Framing constants shared by FrameReader and FrameWriter.</summary>
internal static class FrameCodec
{
    public const int LengthPrefixBytes = 4;

    public const uint DefaultMaxFrameBytes = 4 * 1024 * 1024;
}

using AlteTro.Networking.Codec;

namespace AlteTro.Networking;

/// <summary>
/// Handshake identity, protocol version and keepalive timing for one Connection.
/// </summary>
public sealed class ConnectionOptions
{
    public string ClientName { get; init; } = "";

    public string ClientVersion { get; init; } = "";

    /// <summary>Sent in Hello and stamped on every outbound ClientMessage.</summary>
    public uint ProtocolVersion { get; init; }

    public TimeSpan PingInterval { get; init; } = TimeSpan.FromSeconds(1);

    /// <summary>How long a ping may stay unanswered before the link closes with <c>ping_timeout</c>.</summary>
    public TimeSpan PingTimeout { get; init; } = TimeSpan.FromSeconds(45);

    public TimeSpan HelloTimeout { get; init; } = TimeSpan.FromSeconds(5);

    public uint MaxFrameBytes { get; init; } = FrameCodec.DefaultMaxFrameBytes;
}

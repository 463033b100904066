namespace AlteTro.Networking;

/// <summary>One keepalive round trip, from Ping sent to matching Pong read.</summary>
public sealed class LatencySampledEventArgs : EventArgs
{
    public LatencySampledEventArgs(TimeSpan roundTrip)
    {
        RoundTrip = roundTrip;
    }

    public TimeSpan RoundTrip { get; }
}

/// <summary>
/// Why the link closed: <c>eof</c>, <c>read_error</c>, <c>frame_too_large</c>, <c>ping_timeout</c>, the reason of a
/// server Disconnected event, or null when the client disposed the connection itself.
/// </summary>
public sealed class DisconnectedEventArgs : EventArgs
{
    public DisconnectedEventArgs(string? reason)
    {
        Reason = reason;
    }

    public string? Reason { get; }
}

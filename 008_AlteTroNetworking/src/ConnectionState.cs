/*
 * Names the four states a connection can report.
 */
namespace AlteTro.Networking;

public enum ConnectionState
{
    Connecting,
    Handshaking,
    Open,
    Closed,
}

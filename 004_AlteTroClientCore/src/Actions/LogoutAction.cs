using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The terminal result of a <c>Logout</c> exchange. A transport close with a
/// recorded disconnect reason is a success DISTINCT from an error; its
/// <c>Reason</c> is the reason the session recorded.
/// </summary>
public sealed class LogoutActionResult
{
    public required bool Disconnected { get; init; }

    /// <summary>
    /// True when the server's Disconnected reply to this Logout was observed,
    /// or the close recorded the reason <c>logout requested</c>.
    /// </summary>
    public required bool Acknowledged { get; init; }

    /// <summary>
    /// Empty when no reason was recorded.
    /// </summary>
    public string Reason { get; init; } = "";

    public required GameState GameState { get; init; }
}

/// <summary>
/// Runs the client-initiated session teardown AGAINST A LIVE
/// <see cref="Session"/>: sends <c>Logout</c> and waits — bounded — for the
/// server's <c>Disconnected</c> event. The server closes the connection
/// itself on this message, so a closed stream with a recorded disconnect
/// reason still returns as a result.
/// </summary>
public static class LogoutAction
{
    /// <summary>The ceiling for the await of the Disconnected reply.</summary>
    static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(5);

    private static bool IsLogoutReason(string reason) =>
        string.Equals(reason, "logout requested", StringComparison.Ordinal);

    /// <summary>
    /// Sends <c>Logout</c> and awaits the terminal <c>Disconnected</c> event
    /// (or a closed message stream with a recorded reason). A transport
    /// failure or timeout propagates — the caller decides.
    /// </summary>
    public static async Task<LogoutActionResult> RunAsync(Session session, CancellationToken ct)
    {
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        uint requestId = session.NextRequestId();
        // A send failure propagates before any reply is awaited.
        await session.SendAsync(new ClientMessage
        {
            RequestId = requestId,
            Logout = new Logout()
        }, ct);

        ServerEvent evt;
        try
        {
            evt = await SessionEventStream.AwaitFirstAsync(
                reader,
                e => e.InReplyTo == requestId && e.PayloadCase == ServerEvent.PayloadOneofCase.Disconnected,
                TerminalTimeout, "logout", ct);
        }
        catch (ChannelClosedException)
        {
            // The server closes the connection itself on Logout, so a closed
            // message stream with a recorded reason is a completed teardown.
            // It counts as acknowledged only when that reason is the logout's
            // own. A closed stream with no recorded reason stays an error.
            var closed = session.Snapshot();
            // A null or empty reason rethrows, so a bare drop is never reported as a teardown.
            if (!string.IsNullOrEmpty(closed.DisconnectReason))
            {
                return new LogoutActionResult
                {
                    Disconnected = true,
                    Acknowledged = IsLogoutReason(closed.DisconnectReason),
                    Reason = closed.DisconnectReason,
                    GameState = closed
                };
            }
            throw;
        }
        return new LogoutActionResult
        {
            Disconnected = true,
            Acknowledged = true,
            Reason = evt.Disconnected.Reason,
            GameState = session.Snapshot()
        };
    }
}

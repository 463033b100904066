using System.Threading.Channels;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Sends one verb with a fresh request id and waits for its terminal event. Events that reply to
/// another request (in_reply_to set to a different id) are skipped; the one-callback form also skips
/// events with no in_reply_to.
/// </summary>
public static class VerbRunner
{
    internal static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(10);

    /// <summary>Resolves on the first reply to this request (in_reply_to equal to its request id); events with no
    /// in_reply_to are skipped. Throws TimeoutException after the deadline.</summary>
    public static async Task<T> RunAsync<T>(
        Session session, ClientMessage message, string verb, Func<ServerEvent, T> onEvent, CancellationToken ct)
    {
        var (reader, sub) = session.Subscribe();
        using var _ = sub;
        uint rid = session.NextRequestId();
        message.RequestId = rid;
        await session.SendAsync(message, ct).ConfigureAwait(false);
        var evt = await SessionEventStream.AwaitFirstAsync(
            reader, e => e.InReplyTo == rid, TerminalTimeout, verb, ct).ConfigureAwait(false);
        return onEvent(evt);
    }

    /// <summary>
    /// Resolves on the first non-null <paramref name="onEvent"/> result; a CommandRejected for this
    /// request gives <paramref name="onRejected"/> with it, and no reply in time (or a closed session)
    /// gives <paramref name="onRejected"/> with null. <paramref name="requestId"/> reuses an id the caller
    /// already took (for a prediction).
    /// </summary>
    public static async Task<T> RunAsync<T>(
        Session session, ClientMessage message, string verb,
        Func<ServerEvent, Session, T?> onEvent, Func<Session, CommandRejected?, T> onRejected,
        CancellationToken ct, uint? requestId = null) where T : class
    {
        var (reader, sub) = session.Subscribe();
        using var _ = sub;
        uint rid = requestId ?? session.NextRequestId();
        message.RequestId = rid;
        await session.SendAsync(message, ct).ConfigureAwait(false);
        T? result = null;
        try
        {
            await SessionEventStream.AwaitFirstAsync(reader, e =>
            {
                if (e.InReplyTo != 0 && e.InReplyTo != rid) return false;
                if (e.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected)
                    result = e.InReplyTo == rid ? onRejected(session, e.CommandRejected) : null;
                else
                    result = onEvent(e, session);
                return result is not null;
            }, TerminalTimeout, verb, ct).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is TimeoutException or ChannelClosedException)
        {
            return onRejected(session, null);
        }
        return result!;
    }

    /// <summary>The rejection's human detail as the gateway sent it; null when there is no rejection or no detail.</summary>
    public static string? RejectDetail(CommandRejected? cr) => string.IsNullOrEmpty(cr?.Detail) ? null : cr.Detail;
}

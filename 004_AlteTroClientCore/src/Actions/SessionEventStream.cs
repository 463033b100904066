namespace AlteTro.Client.Core.Actions;

using System.Threading.Channels;
using AlteTro.Networking.Protocol;

// Drains the session's shared event channel until one event satisfies `match`. A *wall-clock*
// deadline: events keep arriving, so this cannot rely on channel completion alone.
internal static class SessionEventStream
{
    internal static async Task<ServerEvent> AwaitFirstAsync(
        ChannelReader<ServerEvent> reader,
        Func<ServerEvent, bool> match,
        TimeSpan timeout,
        string label,
        CancellationToken ct)
    {
        // Linked to the caller's token so either the caller or the deadline stops the read.
        using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeoutCts.CancelAfter(timeout);
        while (true)
        {
            ServerEvent evt;
            try
            {
                evt = await reader.ReadAsync(timeoutCts.Token);
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested)
            {
                throw new TimeoutException($"{label}: no terminal event within {timeout.TotalSeconds:0}s");
            }

            // Non-matching events are dropped, so other events arriving meanwhile are consumed and
            // lost to this reader.
            if (match(evt))
            {
                return evt;
            }
        }
    }
}

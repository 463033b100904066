/*
 * Writes server events to a file as one JSON object per line. Open creates or truncates the file,
 * writes UTF-8 without a byte order mark, and lets other processes read it meanwhile. AppendAsync
 * serializes writers with a semaphore so that sequence numbers rise one per line and lines never
 * interleave. It flushes after every line, so the file is current up to the last appended event.
 */
using System.Text;
using Google.Protobuf;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>Append-only NDJSON log of every ServerEvent a Session applied: one {seq, ts, type, data} line each.</summary>
public sealed class EventLog : IAsyncDisposable
{
    private readonly StreamWriter _writer;
    private readonly SemaphoreSlim _lock = new(1, 1);
    /// <summary>
    /// Incremented only inside the lock; the first event logs seq 1.
    /// </summary>
    private long _seq;

    private EventLog(StreamWriter writer) => _writer = writer;

    public static EventLog Open(string path) =>
        new(new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read), new UTF8Encoding(false)));

    public async ValueTask AppendAsync(ServerEvent evt)
    {
        await _lock.WaitAsync().ConfigureAwait(false);
        try
        {
            // Newlines in the protobuf JSON are replaced with spaces to keep one event per line.
            // Timestamps are UTC with milliseconds.
            var line = $"{{\"seq\":{++_seq},\"ts\":\"{DateTimeOffset.UtcNow:yyyy-MM-ddTHH:mm:ss.fffZ}\",\"type\":\"{EventTypeNames.Of(evt.PayloadCase)}\",\"data\":{JsonFormatter.Default.Format(evt).Replace("\n", " ")}}}";
            await _writer.WriteLineAsync(line).ConfigureAwait(false);
            await _writer.FlushAsync().ConfigureAwait(false);
        }
        finally
        {
            _lock.Release();
        }
    }

    public async ValueTask DisposeAsync()
    {
        await _writer.DisposeAsync().ConfigureAwait(false);
        _lock.Dispose();
    }
}

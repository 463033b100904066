using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// Append-only NDJSON wire log: one JSON object per line for every frame crossing the
/// client boundary — exactly what flowed across the wire, from which side, carrying shared
/// protocol type names, with millisecond-resolution timing — flushed to disk as it happens.
/// Protobuf-derived messages are serialized with <see cref="JsonFormatter"/>; the
/// format is versioned in the header line.
/// </summary>
public sealed class WireLog : IAsyncDisposable
{
    /// <summary>Current line-format version; bumped on any format-breaking change.</summary>
    public const int FormatVersion = 1;

    private readonly FileStream _file;
    private readonly SemaphoreSlim _writeLock = new(1, 1);
    private readonly Stopwatch _elapsed = Stopwatch.StartNew();
    /// <summary>
    /// Sequence 0 belongs to the header; frame and marker lines start at 1 and rise under the write
    /// lock.
    /// </summary>
    private long _seq;

    private const string RedactedSentinel = "[redacted]";

    private WireLog(string path, string label, FileStream file)
    {
        Path = path;
        Label = label;
        _file = file;
    }

    public string Path { get; }
    public string Label { get; }

    /// <summary>Creates/truncates the log file and writes the versioned header line.</summary>
    public static WireLog Open(string path, string label = "")
    {
        // FileMode.Create truncates any earlier log at the path; FileShare.Read lets another
        // process tail the file while it is written, and WriteThrough asks the OS to push each
        // write to disk.
        var file = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read, 4096, FileOptions.WriteThrough);
        var log = new WireLog(path, label, file);
        // The header is written synchronously before the log is handed out, so it is always the
        // first line.
        log.WriteHeader();
        return log;
    }

    private void WriteHeader()
    {
        var line = new StringBuilder(160);
        // The header hard-codes seq 0 and t 0 instead of using the counter and stopwatch.
        line.Append("{\"seq\":0,\"t\":0");
        line.Append(",\"ts\":\"").Append(Timestamp()).Append('"');
        line.Append(",\"dir\":\"meta\",\"type\":\"wire_log_opened\",\"data\":{");
        line.Append("\"format\":").Append(FormatVersion);
        line.Append(",\"label\":").Append(JsonString(Label));
        line.Append("}}\n");
        var bytes = Encoding.UTF8.GetBytes(line.ToString());
        _file.Write(bytes);
        _file.Flush();
    }

    /// <summary>
    /// A null message logs nothing; outbound messages pass through Redact before formatting.
    /// </summary>
    public ValueTask AppendOutboundAsync(ClientMessage? msg, CancellationToken ct = default)
        => msg is null ? ValueTask.CompletedTask : AppendAsync("c2s", WireTypeNames.Of(msg.PayloadCase), JsonFormatter.Default.Format(Redact(msg)), ct);

    // Secrets must never be persisted: passwords, account tokens and the session resume
    // token are blanked from the logged clone.
    private static ClientMessage Redact(ClientMessage msg)
    {
        // Only payloads that can carry credentials are copied; every other message is formatted
        // directly without cloning.
        if (msg.PayloadCase is not (ClientMessage.PayloadOneofCase.Login or ClientMessage.PayloadOneofCase.CreateCharacter or ClientMessage.PayloadOneofCase.ChangePassword or ClientMessage.PayloadOneofCase.DeleteCharacter or ClientMessage.PayloadOneofCase.Resume))
        {
            return msg;
        }

        // The redaction works on a clone so the message that is actually sent keeps its real
        // secrets.
        var copy = msg.Clone();
        var login = copy.Login;
        if (login is not null)
        {
            if (login.Password is not null) login.Password.Password = RedactedSentinel;
            if (login.AccountToken is not null) login.AccountToken.Token = RedactedSentinel;
        }

        var change = copy.ChangePassword;
        if (change is not null)
        {
            // These two fields are set without null checks, unlike the nested password and token
            // objects.
            change.CurrentPassword = RedactedSentinel;
            change.NewPassword = RedactedSentinel;
        }

        var create = copy.CreateCharacter;
        if (create is not null)
        {
            if (create.Password is not null) create.Password.Password = RedactedSentinel;
            if (create.AccountToken is not null) create.AccountToken.Token = RedactedSentinel;
        }

        var delete = copy.DeleteCharacter;
        if (delete?.AccountToken is not null) delete.AccountToken.Token = RedactedSentinel;

        var resume = copy.Resume;
        if (resume is not null) resume.ResumeToken = RedactedSentinel;

        return copy;
    }

    public ValueTask AppendInboundAsync(ServerEvent? evt, CancellationToken ct = default)
        => evt is null ? ValueTask.CompletedTask : AppendAsync("s2c", EventTypeNames.Of(evt.PayloadCase), JsonFormatter.Default.Format(evt), ct);

    /// <summary>
    /// Appends a non-frame event line (dir <c>mark</c>) into the same ordered sequence,
    /// so lifecycle events live in the unified timeline.
    /// </summary>
    public ValueTask AppendMarkerAsync(string type, string dataJson = "{}", CancellationToken ct = default)
        => AppendAsync("mark", type, string.IsNullOrEmpty(dataJson) ? "{}" : dataJson, ct);

    private async ValueTask AppendAsync(string dir, string type, string dataJson, CancellationToken ct)
    {
        // Timestamps captured before waiting for the writer lock.
        var ts = Timestamp();
        var elapsedMs = _elapsed.ElapsedMilliseconds;
        // The semaphore serializes writers so lines never interleave and seq matches file order;
        // cancellation while waiting writes nothing and consumes no sequence number.
        await _writeLock.WaitAsync(ct);
        try
        {
            var seq = ++_seq;
            var line = new StringBuilder(dataJson.Length + 128);
            line.Append("{\"seq\":").Append(seq);
            line.Append(",\"t\":").Append(elapsedMs);
            line.Append(",\"ts\":\"").Append(ts).Append('"');
            line.Append(",\"dir\":").Append(JsonString(dir));
            line.Append(",\"type\":").Append(JsonString(type));
            // dataJson is inserted raw, so a marker caller must pass valid JSON or the line
            // becomes unparseable.
            line.Append(",\"data\":").Append(OneLine(dataJson));
            line.Append("}\n");
            var bytes = Encoding.UTF8.GetBytes(line.ToString());
            await _file.WriteAsync(bytes, ct);
            // Flushing after every line means a crash loses at most the line being written.
            await _file.FlushAsync(ct);
        }
        finally
        {
            _writeLock.Release();
        }
    }

    /// <summary>
    /// Collapses embedded newlines so a multi-line payload can never split a record across
    /// NDJSON lines.
    /// </summary>
    private static string OneLine(string json)
        => json.AsSpan().IndexOfAny('\n', '\r') >= 0 ? json.Replace("\r", "").Replace("\n", " ") : json;

    private static string Timestamp() => DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

    private static string JsonString(string value)
    {
        var sb = new StringBuilder(value.Length + 2);
        sb.Append('"');
        foreach (var c in value)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }

        sb.Append('"');
        return sb.ToString();
    }

    public async ValueTask DisposeAsync()
    {
        try
        {
            // A failed flush is swallowed so that the file handle and semaphore are still
            // released.
            await _file.FlushAsync();
        }
        catch
        {
            // Best-effort flush on explicit disposal; the dispose below still runs.
        }

        await _file.DisposeAsync();
        _writeLock.Dispose();
    }
}

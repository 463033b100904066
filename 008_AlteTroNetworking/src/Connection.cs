using System.Diagnostics;
using System.Runtime.CompilerServices;
using AlteTro.Networking.Codec;
using AlteTro.Networking.Protocol;
using Google.Protobuf;

namespace AlteTro.Networking;

/// <summary>
/// One framed link to the server over a connected stream, which it owns: the Hello handshake, sequenced sends,
/// the ServerEvent read stream, and a ping keepalive that measures latency and the server clock offset.
/// </summary>
public sealed class Connection : IAsyncDisposable
{
    private readonly Stream _stream;
    private readonly ConnectionOptions _options;
    private readonly FrameReader _reader;
    private readonly FrameWriter _writer;
    // Actions and the keepalive send concurrently; one frame is written at a time, in sequence order.
    private readonly SemaphoreSlim _writeLock = new(1, 1);
    private readonly CancellationTokenSource _closed = new();
    private readonly object _pingLock = new();
    private Task? _keepalive;
    private int _state;
    private uint _clientSeq;
    private uint _pingNonce;
    // Stopwatch timestamp of the unanswered ping; 0 when none is outstanding.
    private long _pingSentAt;
    private long _latencyTicks;
    private long _missedPongs;
    private long _serverClockOffsetMs;

    private Connection(Stream stream, ConnectionOptions options)
    {
        _stream = stream;
        _options = options;
        _reader = new FrameReader(stream, options.MaxFrameBytes);
        _writer = new FrameWriter(stream);
    }

    public event EventHandler<DisconnectedEventArgs>? Disconnected;

    public event EventHandler<LatencySampledEventArgs>? LatencySampled;

    /// <summary>Called with every outbound message before it is written.</summary>
    public Func<ClientMessage, CancellationToken, ValueTask>? OutboundTap { get; set; }

    public ConnectionState State => (ConnectionState)Volatile.Read(ref _state);

    /// <summary>The last measured ping round trip.</summary>
    public TimeSpan Latency => TimeSpan.FromTicks(Interlocked.Read(ref _latencyTicks));

    /// <summary>The age of the unanswered ping, zero when none is outstanding.</summary>
    public TimeSpan OutstandingPingAge
    {
        get
        {
            var sent = Interlocked.Read(ref _pingSentAt);
            return sent == 0 ? TimeSpan.Zero : Stopwatch.GetElapsedTime(sent);
        }
    }

    /// <summary>Ping intervals that found the previous ping still unanswered.</summary>
    public long MissedPongs => Interlocked.Read(ref _missedPongs);

    /// <summary>Server Unix milliseconds minus local Unix milliseconds.</summary>
    public long ServerClockOffsetMs => Interlocked.Read(ref _serverClockOffsetMs);

    /// <summary>
    /// Sends Hello and waits for HelloAccepted. Throws TimeoutException when none arrives within HelloTimeout,
    /// EndOfStreamException when the stream ends first, InvalidDataException on any other event, IOException on
    /// a malformed one. The caller disposes the stream on failure.
    /// </summary>
    public static async Task<Connection> ConnectAsync(Stream stream, ConnectionOptions options, CancellationToken ct)
    {
        var conn = new Connection(stream, options);
        conn._state = (int)ConnectionState.Handshaking;
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(ct);
        timeout.CancelAfter(options.HelloTimeout);
        try
        {
            var sentAt = Stopwatch.GetTimestamp();
            await conn.SendAsync(new ClientMessage
            {
                Hello = new Hello
                {
                    ClientName = options.ClientName,
                    ClientVersion = options.ClientVersion,
                    ProtocolVersion = options.ProtocolVersion,
                },
            }, timeout.Token);
            var frame = await conn._reader.ReadAsync(timeout.Token)
                ?? throw new EndOfStreamException("Stream ended before HelloAccepted.");
            var reply = ServerEvent.Parser.ParseFrom(frame);
            if (reply.PayloadCase != ServerEvent.PayloadOneofCase.HelloAccepted)
            {
                throw new InvalidDataException($"Expected HelloAccepted, got {reply.PayloadCase}.");
            }
            conn.SampleClock(reply.HelloAccepted.ServerTimeUnixMs, Stopwatch.GetElapsedTime(sentAt));
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            throw new TimeoutException($"No HelloAccepted within {options.HelloTimeout}.");
        }
        conn._state = (int)ConnectionState.Open;
        conn._keepalive = Task.Run(conn.KeepaliveAsync);
        return conn;
    }

    /// <summary>Stamps the protocol version and the next client sequence, then writes one frame.</summary>
    public async ValueTask<uint> SendAsync(ClientMessage msg, CancellationToken ct = default)
    {
        await _writeLock.WaitAsync(ct);
        try
        {
            msg.ProtocolVersion = _options.ProtocolVersion;
            msg.ClientSeq = ++_clientSeq;
            if (OutboundTap is { } tap)
            {
                await tap(msg, ct);
            }
            await _writer.WriteAsync(msg.ToByteArray(), ct);
            return msg.ClientSeq;
        }
        finally
        {
            _writeLock.Release();
        }
    }

    /// <summary>
    /// Yields each ServerEvent in order and ends on a clean end of stream. Read failures propagate after
    /// Disconnected has been raised.
    /// </summary>
    public async IAsyncEnumerable<ServerEvent> ReadAsync([EnumeratorCancellation] CancellationToken ct = default)
    {
        using var linked = CancellationTokenSource.CreateLinkedTokenSource(ct, _closed.Token);
        string? reason = null;
        string? serverReason = null;
        try
        {
            while (true)
            {
                ServerEvent? evt;
                try
                {
                    var frame = await _reader.ReadAsync(linked.Token);
                    evt = frame is null ? null : ServerEvent.Parser.ParseFrom(frame);
                }
                catch (InvalidDataException)
                {
                    reason = "frame_too_large";
                    throw;
                }
                catch (IOException)
                {
                    reason = "read_error";
                    throw;
                }
                if (evt is null)
                {
                    reason = serverReason ?? "eof";
                    yield break;
                }
                if (evt.PayloadCase == ServerEvent.PayloadOneofCase.Pong)
                {
                    OnPong(evt.Pong);
                    continue;
                }
                if (evt.PayloadCase == ServerEvent.PayloadOneofCase.Disconnected)
                {
                    serverReason = evt.Disconnected.Reason;
                }
                yield return evt;
            }
        }
        finally
        {
            Close(reason);
        }
    }

    public async ValueTask DisposeAsync()
    {
        Close(null);
        if (_keepalive is not null)
        {
            await _keepalive;
        }
    }

    /// <summary>
    /// Sends one ping per interval while none is outstanding; an interval that finds the last ping unanswered
    /// counts a missed pong, and past PingTimeout closes the link.
    /// </summary>
    private async Task KeepaliveAsync()
    {
        try
        {
            using var timer = new PeriodicTimer(_options.PingInterval);
            while (await timer.WaitForNextTickAsync(_closed.Token))
            {
                Ping? ping = null;
                var timedOut = false;
                lock (_pingLock)
                {
                    if (_pingSentAt == 0)
                    {
                        ping = new Ping
                        {
                            Nonce = ++_pingNonce,
                            ClientTimeUnixMs = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                        };
                        _pingSentAt = Stopwatch.GetTimestamp();
                    }
                    else
                    {
                        Interlocked.Increment(ref _missedPongs);
                        timedOut = Stopwatch.GetElapsedTime(_pingSentAt) > _options.PingTimeout;
                    }
                }
                if (timedOut)
                {
                    Close("ping_timeout");
                    return;
                }
                if (ping is null)
                {
                    continue;
                }
                await SendAsync(new ClientMessage { Ping = ping }, _closed.Token);
            }
        }
        catch (Exception ex) when (ex is OperationCanceledException or IOException or ObjectDisposedException)
        {
            // A closed link ends the keepalive; the reader reports the cause.
        }
    }

    private void OnPong(Pong pong)
    {
        TimeSpan rtt;
        lock (_pingLock)
        {
            if (_pingSentAt == 0 || pong.Nonce != _pingNonce)
            {
                return;
            }
            rtt = Stopwatch.GetElapsedTime(_pingSentAt);
            _pingSentAt = 0;
        }
        Interlocked.Exchange(ref _latencyTicks, rtt.Ticks);
        SampleClock(pong.ServerTimeUnixMs, rtt);
        LatencySampled?.Invoke(this, new LatencySampledEventArgs(rtt));
    }

    /// <summary>The server stamped its time about half a round trip before the reply arrived.</summary>
    private void SampleClock(ulong serverTimeUnixMs, TimeSpan rtt)
    {
        if (serverTimeUnixMs == 0)
        {
            return;
        }
        var offset = (long)serverTimeUnixMs + (long)(rtt.TotalMilliseconds / 2)
            - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Interlocked.Exchange(ref _serverClockOffsetMs, offset);
    }

    /// <summary>Closes once: stops the keepalive and any pending read, raises Disconnected, closes the stream.</summary>
    private void Close(string? reason)
    {
        if (Interlocked.Exchange(ref _state, (int)ConnectionState.Closed) == (int)ConnectionState.Closed)
        {
            return;
        }
        _closed.Cancel();
        Disconnected?.Invoke(this, new DisconnectedEventArgs(reason));
        _stream.Dispose();
    }
}

/*
 * Acts as a loopback server for a single client, speaking length-prefixed protobuf frames. The
 * constructor starts listening and launches a background loop. That loop accepts the one
 * connection and publishes it through a task completion source. It then reads frames forever,
 * answering Hello and Ping itself and queuing every other message for tests to await. Sends wait
 * for the connection, then stamp a protocol version and the next sequence number under a lock.
 * This is needed because the read loop and test code can both send. Disposal stops the listener,
 * closes the client and waits for the loop to end.
 */
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
using AlteTro.Networking.Protocol;
using Google.Protobuf;

namespace AlteTro.Tests.ClientCore;

/// <summary>The server end of the framed protocol on 127.0.0.1 for one client: answers Hello and Ping itself and queues every other ClientMessage.</summary>
internal sealed class FramedPeer : IAsyncDisposable
{
    /// <summary>
    /// Port 0 lets the operating system pick a free port, which Port reports after Start.
    /// </summary>
    private readonly TcpListener _listener = new(IPAddress.Loopback, 0);
    private readonly Channel<ClientMessage> _received = Channel.CreateUnbounded<ClientMessage>();
    private readonly SemaphoreSlim _writeLock = new(1, 1);
    /// <summary>
    /// Asynchronous continuations keep SetResult from running waiting senders inline on the accept
    /// loop.
    /// </summary>
    private readonly TaskCompletionSource<TcpClient> _client = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly Task _loop;
    /// <summary>
    /// Incremented only inside the write lock. LastSeq reads it atomically.
    /// </summary>
    private ulong _seq;

    public FramedPeer()
    {
        _listener.Start();
        // Only one AcceptTcpClientAsync is ever issued, so a second client is never served.
        _loop = RunAsync();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public ChannelReader<ClientMessage> Received => _received.Reader;

    /// <summary>The server_seq of the last event sent.</summary>
    public ulong LastSeq => Interlocked.Read(ref _seq);

    public async Task<ClientMessage> NextAsync()
    {
        // After five seconds without a message the read is cancelled and the test fails with
        // OperationCanceledException.
        using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        return await _received.Reader.ReadAsync(cts.Token);
    }

    public async Task SendAsync(ServerEvent evt)
    {
        // Blocks until the client has connected.
        var stream = (await _client.Task).GetStream();
        await _writeLock.WaitAsync();
        try
        {
            evt.ProtocolVersion = 1;
            // Sequence numbers start at 1 and rise by one per event sent, including the automatic
            // HelloAccepted and Pong replies.
            evt.ServerSeq = ++_seq;
            var body = evt.ToByteArray();
            var frame = new byte[4 + body.Length];
            // Frame layout: a 4-byte big-endian body length, then the body. A 10-byte body becomes
            // 14 bytes, starting 00 00 00 0A.
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            body.CopyTo(frame, 4);
            await stream.WriteAsync(frame);
        }
        finally
        {
            _writeLock.Release();
        }
    }

    public async Task CloseAsync() => (await _client.Task).Close();

    private async Task RunAsync()
    {
        try
        {
            var client = await _listener.AcceptTcpClientAsync();
            _client.SetResult(client);
            var stream = client.GetStream();
            var head = new byte[4];
            while (true)
            {
                // Reads the same framing the client sends: the length head first, then exactly
                // that many body bytes.
                await stream.ReadExactlyAsync(head);
                var body = new byte[BinaryPrimitives.ReadInt32BigEndian(head)];
                await stream.ReadExactlyAsync(body);
                var msg = ClientMessage.Parser.ParseFrom(body);
                if (msg.PayloadCase == ClientMessage.PayloadOneofCase.Hello)
                    await SendAsync(new ServerEvent { HelloAccepted = new HelloAccepted { ProtocolVersion = 1 } });
                else if (msg.PayloadCase == ClientMessage.PayloadOneofCase.Ping)
                    await SendAsync(new ServerEvent { Pong = new Pong { Nonce = msg.Ping.Nonce } });
                else
                    _received.Writer.TryWrite(msg);
            }
        }
        catch (Exception ex) when (ex is IOException or EndOfStreamException or ObjectDisposedException or SocketException or InvalidOperationException)
        {
        }
    }

    public async ValueTask DisposeAsync()
    {
        // Stopping the listener makes a still-pending accept fail. Disposing the client makes a
        // pending read fail. Either way the loop ends before it is awaited.
        _listener.Stop();
        if (_client.Task.IsCompleted) _client.Task.Result.Dispose();
        await _loop;
    }
}

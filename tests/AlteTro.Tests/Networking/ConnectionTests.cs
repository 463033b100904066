/*
 * Tests the framed protobuf link: descriptor wiring, messages written and read back through
 * frames, and a live Connection against a loopback TCP peer. Loopback accepts one connection,
 * checks the client's Hello and then either accepts it and runs a test body or stays silent. Each
 * peer keeps reading until the client closes, and the test awaits the peer task at the end so its
 * assertions are observed. The shared options keep frames small and ping timings short, so size
 * limits and timeouts show up within milliseconds.
 */
using System.Net;
using System.Net.Sockets;
using AlteTro.Networking;
using AlteTro.Networking.Codec;
using AlteTro.Networking.Protocol;
using Google.Protobuf;

namespace AlteTro.Tests.Networking;

public class ConnectionTests
{
    /// <summary>
    /// MaxFrameBytes of 1024 is below the 2048-byte frame one test sends; a 20 ms ping interval
    /// with a 300 ms timeout lets a silent peer trip the ping timeout quickly; HelloTimeout bounds
    /// the wait for the handshake.
    /// </summary>
    private static readonly ConnectionOptions Options = new()
    {
        ClientName = "test", ClientVersion = "1", ProtocolVersion = 1, MaxFrameBytes = 1024,
        PingInterval = TimeSpan.FromMilliseconds(20), PingTimeout = TimeSpan.FromMilliseconds(300),
        HelloTimeout = TimeSpan.FromMilliseconds(500),
    };

    /// <summary>
    /// The peer reports a clock 5000 ms ahead, which the handshake test expects to see as an offset
    /// between 4000 and 6000 ms.
    /// </summary>
    private static ulong ServerNow => (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 5000;

    [Fact]
    public void EveryFileDescriptorLinks()
    {
        Assert.Equal("ServerEvent", ServerEvent.Descriptor.Name);
        var files = AltetroReflection.Descriptor.Dependencies.Append(AltetroReflection.Descriptor).ToList();
        // The expected count covers the root file plus all its dependencies.
        Assert.Equal(29, files.Count);
        // A class bound to the wrong message index describes another message; the runtime never notices.
        Assert.All(files.SelectMany(f => f.MessageTypes),
            m => Assert.Same(m, m.ClrType.GetProperty("Descriptor")!.GetValue(null)));
    }

    [Fact]
    public async Task MessagesRoundTripThroughFrames()
    {
        var cmd = new ClientMessage { ClientSeq = 3, RequestId = 9, Logout = new Logout() };
        var evt = new ServerEvent { ServerSeq = 4, InReplyTo = 9, Disconnected = new() { Reason = "bye" } };
        var ms = new MemoryStream();
        var writer = new FrameWriter(ms);
        await writer.WriteAsync(cmd.ToByteArray(), default);
        await writer.WriteAsync(evt.ToByteArray(), default);
        ms.Position = 0;
        var reader = new FrameReader(ms, FrameCodec.DefaultMaxFrameBytes);
        Assert.Equal(cmd, ClientMessage.Parser.ParseFrom(await reader.ReadAsync(default)));
        Assert.Equal(evt, ServerEvent.Parser.ParseFrom(await reader.ReadAsync(default)));
        // After the two frames the stream is at its end, so a third read returns null instead of
        // throwing.
        Assert.Null(await reader.ReadAsync(default));
    }

    [Fact]
    public async Task HandshakeSendReadLatencyThenEof()
    {
        var (client, peer) = await Loopback(async (r, w) =>
        {
            // Pings and the command reply arrive in no fixed order, so the peer loops until it has
            // answered both.
            bool replied = false, ponged = false;
            while (!(replied && ponged))
            {
                var msg = ClientMessage.Parser.ParseFrom(await r.ReadAsync(default));
                Assert.Equal(1u, msg.ProtocolVersion);
                // Each ping is answered with a pong echoing its nonce, which gives the client a
                // latency sample.
                if (msg.Ping is { } ping)
                {
                    await Send(w, new ServerEvent { Pong = new() { Nonce = ping.Nonce, ServerTimeUnixMs = ServerNow } });
                    ponged = true;
                }
                else if (!replied)
                {
                    // The first non-ping message after the handshake carries client sequence 2,
                    // matching what SendAsync returns below.
                    Assert.Equal(2u, msg.ClientSeq);
                    await Send(w, new ServerEvent { InReplyTo = msg.RequestId, ServerNotice = new() { Text = "ok" } });
                    replied = true;
                }
            }
        });
        await using var conn = await Connection.ConnectAsync(client, Options, default);
        Assert.Equal(ConnectionState.Open, conn.State);
        Assert.InRange(conn.ServerClockOffsetMs, 4000, 6000);
        var tapped = new List<ClientMessage>();
        // The tap sees every outbound message, so the sent command can be found in it afterwards.
        conn.OutboundTap = (m, _) => { tapped.Add(m); return ValueTask.CompletedTask; };
        var samples = 0;
        conn.LatencySampled += (_, e) => { samples++; Assert.True(e.RoundTrip > TimeSpan.Zero); };
        string? reason = null;
        conn.Disconnected += (_, e) => reason = e.Reason;

        var cmd = new ClientMessage { RequestId = 7, Logout = new Logout() };
        Assert.Equal(2u, await conn.SendAsync(cmd));
        var events = new List<ServerEvent>();
        // Reading ends when the peer shuts down its sending side, and the connection reports the
        // reason eof.
        await foreach (var e in conn.ReadAsync())
            events.Add(e);

        Assert.Equal("eof", reason);
        Assert.Contains(events, e => e.InReplyTo == 7 && e.ServerNotice.Text == "ok");
        // Pongs are consumed by the connection to measure latency and never reach the reader.
        Assert.DoesNotContain(events, e => e.PayloadCase == ServerEvent.PayloadOneofCase.Pong);
        Assert.True(samples >= 1 && conn.Latency > TimeSpan.Zero);
        Assert.Contains(cmd, tapped);
        Assert.Equal(ConnectionState.Closed, conn.State);
        await peer;
    }

    [Theory]
    [InlineData("frame_too_large")]
    [InlineData("ping_timeout")]
    [InlineData("logout requested")]
    public async Task ReportsWhyTheLinkClosed(string expected)
    {
        var (client, peer) = await Loopback(async (r, w) =>
        {
            // A 2048-byte frame exceeds the client's 1024-byte limit; a Disconnected event gives
            // the server's reason; otherwise the peer reads without ever sending a pong.
            if (expected == "frame_too_large")
                await w.WriteAsync(new byte[2048], default);
            else if (expected == "logout requested")
                await Send(w, new ServerEvent { Disconnected = new() { Reason = expected } });
            else
                while (await r.ReadAsync(default) is not null) { }
        });
        await using var conn = await Connection.ConnectAsync(client, Options, default);
        string? reason = null;
        conn.Disconnected += (_, e) => reason = e.Reason;
        try
        {
            await foreach (var _ in conn.ReadAsync()) { }
        }
        catch (Exception ex) when (ex is InvalidDataException or OperationCanceledException) { }
        Assert.Equal(expected, reason);
        // A ping timeout must follow at least one missed pong.
        if (expected == "ping_timeout") Assert.True(conn.MissedPongs > 0);
        await peer;
    }

    [Fact]
    public async Task SilentPeerTimesOutTheHandshake()
    {
        // With no body the peer never accepts the Hello, so the client's handshake timeout must
        // fire.
        var (client, peer) = await Loopback(null);
        await Assert.ThrowsAsync<TimeoutException>(() => Connection.ConnectAsync(client, Options, default));
        // Disposing the client stream closes the socket, which lets the draining peer see the end
        // and finish.
        client.Dispose();
        await peer;
    }

    private static Task Send(FrameWriter w, ServerEvent evt) => w.WriteAsync(evt.ToByteArray(), default).AsTask();

    /// <summary>A connected loopback pair: the client stream, and a peer that answers Hello and then runs <paramref name="body"/>.</summary>
    private static async Task<(Stream Client, Task Peer)> Loopback(Func<FrameReader, FrameWriter, Task>? body)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var tcp = new TcpClient { NoDelay = true };
        // Port 0 lets the system pick a free port, which is read back from the listener before
        // connecting.
        await tcp.ConnectAsync(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
        var server = await listener.AcceptTcpClientAsync();
        // Only this one connection is needed, so the listener stops once it is accepted.
        listener.Stop();
        var peer = Task.Run(async () =>
        {
            using var _ = server;
            var s = server.GetStream();
            // The peer allows frames up to 64 KiB, well above the client's limit, so the server
            // side never rejects what the tests send.
            var (r, w) = (new FrameReader(s, 1 << 16), new FrameWriter(s));
            Assert.Equal("test", ClientMessage.Parser.ParseFrom(await r.ReadAsync(default)).Hello.ClientName);
            try
            {
                if (body is not null)
                {
                    await Send(w, new ServerEvent { HelloAccepted = new() { ServerTimeUnixMs = ServerNow } });
                    await body(r, w);
                    // Shutting down only the send side gives the client end of stream while the
                    // peer can still read what the client sends.
                    server.Client.Shutdown(SocketShutdown.Send);
                }
                // Drained until the client closes, so closing here never resets frames the client still reads.
                while (await r.ReadAsync(default) is not null) { }
            }
            catch (Exception ex) when (ex is IOException or SocketException) { }
        });
        return (tcp.GetStream(), peer);
    }
}

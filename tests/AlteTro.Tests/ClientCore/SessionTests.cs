/*
 * Each test connects a Session to a FramedPeer on loopback, starts an action without awaiting it
 * or pushes ServerEvents directly, reads the ClientMessage the session wrote with NextAsync, and
 * answers with events whose InReplyTo matches the request id or deliberately misses it. The
 * assertions then check the action's result, the session's snapshot, its resume token and its gap
 * counter. WaitUntil polls for effects that arrive only through the session's own read loop, where
 * there is no action to await. Peer and session are created and disposed per test.
 */
using AlteTro.Client.Core;
using AlteTro.Client.Core.Actions;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.ClientCore;

public class SessionTests
{
    /// <summary>
    /// Polls up to 250 times with 20 ms between checks, about five seconds, then asserts the
    /// condition once more so that a timeout fails the test instead of returning quietly.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        for (var i = 0; i < 250 && !condition(); i++) await Task.Delay(20);
        Assert.True(condition());
    }

    [Fact]
    public async Task Login_puts_login_result_and_world_state_into_the_snapshot()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        // The task is kept and awaited only after the peer has read the Login message and replied;
        // awaiting it here would block forever.
        var login = LoginAction.RunAsync(session, "Tester", "secret", CancellationToken.None);
        var msg = await peer.NextAsync();
        Assert.Equal("Tester", msg.Login.CharacterName);
        Assert.Equal("secret", msg.Login.Password.Password);
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId, LoginResult = new LoginResult { Success = true } });
        // This WorldState carries no InReplyTo, yet the asserts below expect its map, position and
        // resume token to reach the result and the session.
        await peer.SendAsync(new ServerEvent
        {
            WorldState = new WorldState { CharacterId = 7, CharacterName = "Tester", MapName = "Town One", Position = new Position { X = 3, Y = 4 }, ResumeToken = "tok" },
        });
        var result = await login;

        Assert.True(result.Success);
        Assert.True(result.GameState.LoggedIn);
        Assert.Equal(("Tester", "Town One", 3, 4), (result.GameState.CharacterName, result.GameState.MapName, result.GameState.X, result.GameState.Y));
        Assert.Equal("tok", session.ResumeToken);
    }

    [Fact]
    public async Task Verb_resolves_on_its_reply_and_maps_a_rejection()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        var used = AssailAction.RunAsync(session, CancellationToken.None);
        var msg = await peer.NextAsync();
        // A reply to some other request must not end the wait.
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId + 100, CommandRejected = new CommandRejected() });
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId, AssailResult = new AssailResult() });
        Assert.True((await used).Used);

        var refused = AssailAction.RunAsync(session, CancellationToken.None);
        msg = await peer.NextAsync();
        // In the rejection round the decoy is a successful AssailResult with the wrong id; if it
        // ended the wait, Used would be true and the check below would fail.
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId + 100, AssailResult = new AssailResult() });
        await peer.SendAsync(new ServerEvent
        {
            InReplyTo = msg.RequestId,
            CommandRejected = new CommandRejected { Reason = CommandRejected.Types.Reason.OnCooldown, Detail = "Too soon." },
        });
        var result = await refused;
        Assert.False(result.Used);
        Assert.Equal(CommandRejected.Types.Reason.OnCooldown, result.RejectReason);
        Assert.Equal("Too soon.", result.RejectDetail);
    }

    [Fact]
    public async Task One_callback_verb_skips_an_event_with_no_in_reply_to()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        var accept = SetTradeAcceptedAction.RunAsync(session, 1, 2, true, CancellationToken.None);
        var msg = await peer.NextAsync();
        // An unsolicited TradeSnapshot with no InReplyTo arrives before the TradeAck; Ok being
        // true shows the action passed over it and finished on the acknowledgement.
        await peer.SendAsync(new ServerEvent { TradeSnapshot = new TradeSnapshot { TradeId = 1, Revision = 2 } });
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId, TradeAck = new TradeAck() });
        Assert.True((await accept).Ok);
    }

    [Fact]
    public async Task Chant_is_not_resolved_by_another_speakers_line()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        var chant = ChantAction.RunAsync(session, "one", CancellationToken.None);
        var msg = await peer.NextAsync();
        // Another character's chat line arrives first; Spoken being false shows the chant finished
        // on the rejection rather than on that line.
        await peer.SendAsync(new ServerEvent { ChatReceived = new ChatReceived { FromCharacter = "Other", Text = "hi" } });
        await peer.SendAsync(new ServerEvent { InReplyTo = msg.RequestId, CommandRejected = new CommandRejected { Reason = CommandRejected.Types.Reason.OnCooldown } });
        Assert.False((await chant).Spoken);
    }

    [Fact]
    public async Task View_seq_gaps_trigger_one_snapshot_request_per_kind()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        // Sequences 1, 3 and 6 hold two gaps: 2 is missing, then 4 and 5. The first gap sends one
        // RequestSnapshot, and the second is only counted.
        foreach (var seq in new ulong[] { 1, 3, 6 })
            await peer.SendAsync(new ServerEvent { ViewKind = ViewKind.Equipment, ViewSeq = seq, EquipmentSnapshot = new EquipmentSnapshot() });

        var request = await peer.NextAsync();
        Assert.Equal(ViewKind.Equipment, request.RequestSnapshot.Kind);
        await WaitUntil(() => session.GapsObserved == 2);
        // The 200 ms pause gives a second request time to arrive before TryRead shows that none
        // did.
        await Task.Delay(200);
        // The second gap came while the first re-snapshot was still unanswered: coalesced.
        Assert.False(peer.Received.TryRead(out _));
    }

    [Fact]
    public async Task A_stale_view_frame_is_dropped()
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        // Each view kind gets sequence 2 and then sequence 1; the older frame must be ignored, so
        // Sword, Harbour and the "new" token remain.
        await peer.SendAsync(Equipment(2, "Sword"));
        await peer.SendAsync(Equipment(1, "Shield"));
        await peer.SendAsync(new ServerEvent { ViewKind = ViewKind.Character, ViewSeq = 2, WorldState = new WorldState { MapName = "Harbour", ResumeToken = "new" } });
        await peer.SendAsync(new ServerEvent { ViewKind = ViewKind.Character, ViewSeq = 1, WorldState = new WorldState { MapName = "Hill Town", ResumeToken = "old" } });
        var last = peer.LastSeq;
        // The wait ends once the session has read up to the peer's last sent sequence, so all four
        // frames are processed before the asserts run.
        await WaitUntil(() => session.LastServerSeq >= last);

        Assert.Equal("Sword", Assert.Single(session.Snapshot().Equipment.Values).Name);
        Assert.Equal(("Harbour", "new"), (session.Snapshot().MapName, session.ResumeToken));
        // Frames that arrive out of order are treated as stale, not as gaps, so no re-snapshot is
        // counted.
        Assert.Equal(0, session.GapsObserved);
    }

    private static ServerEvent Equipment(ulong viewSeq, string name)
    {
        var snap = new EquipmentSnapshot();
        snap.Slots.Add(new EquipmentChanged { Slot = 1, Name = name, Sprite = 5 });
        return new ServerEvent { ViewKind = ViewKind.Equipment, ViewSeq = viewSeq, EquipmentSnapshot = snap };
    }

    [Theory]
    [InlineData("logout requested", true)]
    [InlineData("server shutting down", false)]
    public async Task Logout_is_acknowledged_only_for_the_logout_reason(string reason, bool acknowledged)
    {
        await using var peer = new FramedPeer();
        await using var session = await Session.ConnectAsync("127.0.0.1", peer.Port);

        var logout = LogoutAction.RunAsync(session, CancellationToken.None);
        Assert.Equal(ClientMessage.PayloadOneofCase.Logout, (await peer.NextAsync()).PayloadCase);
        await peer.SendAsync(new ServerEvent { Disconnected = new Disconnected { Reason = reason } });
        // The peer sends Disconnected and then closes the stream. The reason alone decides
        // Acknowledged, and it is reported as sent in both cases.
        await peer.CloseAsync();
        var result = await logout;

        Assert.True(result.Disconnected);
        Assert.Equal(acknowledged, result.Acknowledged);
        Assert.Equal(reason, result.Reason);
        // Whether or not the logout was acknowledged, the snapshot must show the session as no
        // longer connected.
        Assert.False(session.Snapshot().Connected);
    }
}

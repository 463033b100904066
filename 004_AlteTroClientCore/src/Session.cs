using System.Collections.Concurrent;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Threading.Channels;
using AlteTro.Client.Core.Actions;
using AlteTro.Client.Core.Assets;
using AlteTro.Client.Core.Rendering;
using AlteTro.Networking;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// Owns one connection, one shared game state and a background reader. Every game-state field is
/// read and written under _stateLock; subscribers and reply waiters live in concurrent dictionaries
/// so they can be touched without it.
/// </summary>
public sealed class Session : IAsyncDisposable
{
    private readonly Connection _conn;
    private readonly EventLog? _eventLog;
    private readonly WireLog? _wireLog;
    private readonly IClock _clock;
    // One ServerClock per session (there's exactly one server per Session). Its wall clock is the local
    // UTC time shifted by the connection's measured server offset.
    private readonly ServerClock _serverClock;

    public event EventHandler<Events.ConnectionStateChangedEventArgs>? ConnectionStateChanged;

    public ConnectionQuality ConnectionQuality { get; }

    private readonly object _stateLock = new();
    private readonly GameState _gameState = new();
    private SessionState _connectionState = SessionState.Open;
    private long _stateVersion;

    private readonly ConcurrentDictionary<long, Channel<ServerEvent>> _subs = new();
    private long _nextSubId;

    /// <summary>
    /// Per-request reply wait-list. Awaiter registration is lock-free;
    /// the reader thread resolves matching `in_reply_to` ids. Disconnect
    /// fails remaining waiters with an InvalidOperationException.
    /// </summary>
    private readonly ConcurrentDictionary<uint, TaskCompletionSource<ServerEvent>> _replyWaiters = new();
    private uint _nextRequestId;

    // === View-sequence gap tracking ===
    //
    // Views are "latest wins". Each ServerEvent frame carries `(view_kind,
    // view_seq)`. Per-kind last-observed high-water mark; gap is
    // `view_seq > last_viewseq(kind) + 1`. Per-kind (not global) because
    // different views are emitted on different cadences and interleaved at
    // the wire — a global gap counter would either miss real gaps in a busy
    // view or report phantom gaps because Moves outpaced Vitals.
    //
    // Reorder defense: a frame with `view_seq <= last_viewseq(kind)` is
    // dropped. The mark only ratchets up. `view_seq == 0` is never treated
    // as stale and leaves the mark untouched.
    private readonly ulong[] _lastViewSeq = new ulong[Enum.GetValues<ViewKind>().Length];
    private long _gapsObserved;
    private long _applyFaults;

    // Per-view re-snapshot coalescing — at most one RequestSnapshot per kind
    // in flight at a time. Without this, a view that gaps on every Tick
    // would hammer the server with redundant snapshot requests. Guarded by
    // _stateLock.
    private readonly bool[] _resnapInFlight = new bool[Enum.GetValues<ViewKind>().Length];

    // The overall `last_seq` high-water mark: on reconnect it is paired with
    // the resume token in a ResumeRequest. A 0 value forces the slow path.
    private ulong _lastServerSeq;

    // Reason reported by the connection's Disconnected event; used when the
    // game state recorded no disconnect reason of its own.
    private string? _disconnectArgsReason;

    private readonly SelfPredictionLedger _prediction = new();

    // Resume context. Written after a successful attach and whenever the
    // reducer hands out a new token, so a later ResumeRequest from a
    // reconnect can authenticate against the same session.
    private string? _resumeToken;

    /// <summary>
    /// TEST-ONLY: called before the reducer runs — an exception thrown here lands in the reducer's fault path
    /// (<c>ApplyFaults</c> bump + targeted re-snapshot). Never set in production.
    /// </summary>
    internal Action<ServerEvent>? ApplyFaultProbe { get; set; }

    private Session(Connection conn, EventLog? eventLog, IClock clock, WireLog? wireLog)
    {
        _conn = conn;
        _eventLog = eventLog;
        _clock = clock;
        // Computed on every read, so a later change to the connection's clock offset takes effect
        // without rebuilding the clock.
        _serverClock = new(clock, () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + conn.ServerClockOffsetMs);
        _wireLog = wireLog;
        if (wireLog is not null)
            conn.OutboundTap = wireLog.AppendOutboundAsync;
        ConnectionQuality = new ConnectionQuality(conn);
        // Written before the read loop ends and read in FinalizeDisconnect, so volatile access
        // keeps the reason visible across threads. A null reason is stored as empty.
        _conn.Disconnected += (_, args) => Volatile.Write(ref _disconnectArgsReason, args.Reason ?? "");
        // The reader starts only after all fields and handlers are set, because it can immediately
        // apply events and finalize.
        _ = Task.Run(ReadLoopAsync);
    }

    public static async Task<Session> ConnectAsync(
        string host,
        int port,
        EventLog? eventLog = null,
        CancellationToken ct = default,
        IClock? clock = null,
        bool useTls = false,
        WireLog? wireLog = null)
    {
        var tcp = new TcpClient();
        Stream? stream = null;
        try
        {
            await tcp.ConnectAsync(host, port, ct);
            // Without this, Nagle batches the client's small command frames behind the ack cadence.
            tcp.NoDelay = true;
            stream = tcp.GetStream();
            if (useTls)
            {
                // Certificate validation ON (default).
                var ssl = new SslStream(stream, leaveInnerStreamOpen: false);
                // Assigned before authenticating, so a failed handshake disposes the SslStream,
                // which also closes the inner stream.
                stream = ssl;
                await ssl.AuthenticateAsClientAsync(new SslClientAuthenticationOptions
                {
                    TargetHost = host,
                    EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13,
                }, ct);
            }
            var conn = await Connection.ConnectAsync(stream, new ConnectionOptions
            {
                ClientName = "altetro-client/2026-09-28:3f60428b1",
                ClientVersion = "2026-09-28:3f60428b1",
                ProtocolVersion = 1,
                PingInterval = TimeSpan.FromSeconds(1),
                PingTimeout = TimeSpan.FromSeconds(45),
                HelloTimeout = TimeSpan.FromSeconds(5),
            }, ct);
            return new Session(conn, eventLog, clock ?? SystemClock.Instance, wireLog);
        }
        catch
        {
            // Connect or handshake failure: dispose what was opened, then rethrow.
            if (stream is not null) await stream.DisposeAsync();
            // The client is disposed even when no stream was obtained.
            tcp.Dispose();
            throw;
        }
    }

    public GameState Snapshot()
    {
        lock (_stateLock)
        {
            var copy = _gameState.Clone();
            // Connected reflects whether the live session is still open, so
            // after the reader loop tears down the UI sees "Connected=False"
            // on the very next read.
            copy.Connected = _connectionState == SessionState.Open;
            // Stamp the status-bar countdowns onto the copy so they derive at read time.
            StampCooldownsRemaining(copy);
            // Recompute the self roster's derived health/mana the same way.
            StampSelfRosterVitals(copy);
            return copy;
        }
    }

    /// <summary>Monotonic counter that ticks on every state change. Renderers cache off this to skip redundant
    /// redraws.</summary>
    public long StateVersion { get { lock (_stateLock) return _stateVersion; } }

    /// <summary>The refusal text for a skill slot still inside its cooldown, or <c>null</c> if none.</summary>
    public string? SkillLockMessage(uint abilityId)
    {
        lock (_stateLock)
            return _gameState.Skills.GetValueOrDefault(abilityId)?.LockMessage();
    }

    /// <summary>
    /// Client-only signal: is the own character currently playing a body animation? True when an emote is active,
    /// or when the character's body animation has frames. With <paramref name="exemptSpellCasts"/> a spell-cast
    /// body animation does not count.
    /// </summary>
    public bool IsSelfBodyAnimating(bool exemptSpellCasts = false)
    {
        lock (_stateLock)
        {
            var selfSerial = _gameState.CharacterId;
            if (selfSerial == 0 || !_gameState.VisibleEntities.TryGetValue(selfSerial, out var self)) return false;
            if (self.ActiveEmote is not null) return true;
            var body = self.ActiveBodyAnimation;
            // Any active emote counts even with the exemption; only a spell-cast body animation is
            // exempted.
            return body is { FrameCount: > 0 } && (!exemptSpellCasts || !body.Kind.IsSpellCast());
        }
    }

    /// <summary>Stamp the self roster rows in <paramref name="copy"/> with their derived health and mana.</summary>
    private static void StampSelfRosterVitals(GameState copy) => ClientView.StampSelfRosterVitals(copy);

    /// <summary>Stamp the copy's skill/spell rows with their live remaining cooldown, read off the
    /// session's server clock.</summary>
    private void StampCooldownsRemaining(GameState copy) =>
        ClientView.StampRemaining(copy, _serverClock.NowMs);

    /// <summary>Highest event sequence the client has applied. Advanced from ServerEvent.ServerSeq on every apply.</summary>
    public ulong LastServerSeq { get { lock (_stateLock) return _lastServerSeq; } }

    /// <summary>
    /// The highest `view_seq` this session has applied for `kind`. Exposed
    /// for harness scenarios that need to observe the fan-out cadence from
    /// the outside.
    /// </summary>
    internal ulong LastViewSeq(ViewKind kind)
    { lock (_stateLock) return _lastViewSeq[(int)kind]; }

    /// <summary>How many view-seq gaps this session has observed since connect.</summary>
    public long GapsObserved { get { lock (_stateLock) return _gapsObserved; } }

    /// <summary>Count of exceptions caught while applying a ServerEvent. One reducer bug must not kill the
    /// reader loop and forfeit the connection — the bug still surfaces here and in the log, but the session keeps
    /// serving.</summary>
    public long ApplyFaults { get { lock (_stateLock) return _applyFaults; } }

    /// <summary>
    /// The current resume token, read when building a ResumeRequest
    /// payload on reconnect.
    /// </summary>
    public string? ResumeToken { get { lock (_stateLock) return _resumeToken; } }

    /// <summary>
    /// Push resume context onto the session after a successful attach, so
    /// a later disconnect has the credentials handy.
    /// </summary>
    public void SetResumeContext(string token, ulong lastServerSeq)
    { lock (_stateLock) { _resumeToken = token; _lastServerSeq = lastServerSeq; } }

    /// <summary>The session's connection state.</summary>
    public SessionState State()
    { lock (_stateLock) return _connectionState; }

    /// <summary>Monotonic request_id allocator for self-targeted
    /// actions. Every send path goes through this so ledger entries
    /// are unambiguously paired with their acks. Starts at 1 and
    /// wraps on 32-bit overflow.</summary>
    public uint NextRequestId() => Interlocked.Increment(ref _nextRequestId);

    /// <summary>Number of predicted self actions awaiting their
    /// ack. Test-only observability; the render path doesn't read this.</summary>
    public int PendingPredictedActionCount { get { lock (_stateLock) return _prediction.Count; } }

    /// <summary>
    /// Predict-then-send entry point for self-Move actions. Called BEFORE
    /// the wire send so the ack already finds the ledger populated; the
    /// in-flight round trip leaves _gameState.X/Y at the predicted target.
    /// Returns false when the character is no longer at the start tile.
    /// </summary>
    public bool ApplyPredictedSelfMove(uint requestId,
        int fromX, int fromY,
        int toX, int toY, Direction facing)
    {
        lock (_stateLock)
        {
            // The prediction is refused if the displayed position has already moved off the start
            // tile, so a stale input cannot teleport the character.
            if (_gameState.X != fromX || _gameState.Y != fromY) return false;
            // The facing is recorded before being overwritten, so a snap-back restores the facing
            // as it was before this move.
            _prediction.PredictWalk(requestId, fromX, fromY, _gameState.Facing, toX, toY, facing);
            _gameState.X = toX;
            _gameState.Y = toY;
            _gameState.Facing = facing;
            _stateVersion++;
            return true;
        }
    }

    /// <summary>Registers a predicted self turn in the prediction ledger and applies the new facing
    /// immediately.</summary>
    public void ApplyPredictedSelfTurn(uint requestId, Direction facing)
    {
        lock (_stateLock)
        {
            _prediction.PredictTurn(requestId, _gameState.X, _gameState.Y, _gameState.Facing, facing);
            _gameState.Facing = facing;
            _stateVersion++;
        }
    }

    /// <summary>Snaps the self entity back to its last-confirmed position.
    /// Called by the input adapter when a predicted-and-sent
    /// action gets rejected so the player sees the rejection rather than
    /// chasing a desynced position. Returns true if the snapback changed
    /// state.</summary>
    public bool ResetPrediction()
    {
        lock (_stateLock)
        {
            if (_prediction.SnapBack() is (var x, var y, var facing))
            {
                _gameState.X = x;
                _gameState.Y = y;
                _gameState.Facing = facing;
                _stateVersion++;
                return true;
            }
            return false;
        }
    }

    public void AppendLocalSystemMessage(string text) => AppendLocalNotice("System", text);

    /// <summary>Client-presentation notice into a named console bucket (e.g. "Exp") — distinct from
    /// <see cref="AppendLocalSystemMessage"/>, which pins "System".</summary>
    public void AppendLocalNotice(string channel, string text)
    {
        lock (_stateLock)
        {
            _gameState.AppendChat(new ChatMessage { FromSerial = 0, FromCharacter = "", Channel = channel, Text = text });
            _stateVersion++;
        }
    }

    /// <inheritdoc cref="Connection.SendAsync(ClientMessage, CancellationToken)"/>
    public ValueTask<uint> SendAsync(ClientMessage msg, CancellationToken ct = default)
        => _conn.SendAsync(msg, ct);

    /// <summary>
    /// Client-side-only wire-log marker stamped at a client boundary no server event covers. Inert when wire
    /// logging is disabled; not reply-correlated, so it can't resolve <see cref="AwaitReplyAsync"/>.
    /// </summary>
    public ValueTask MarkWireAsync(string type, string dataJson = "{}", CancellationToken ct = default)
        => _wireLog?.AppendMarkerAsync(type, dataJson, ct) ?? ValueTask.CompletedTask;

    /// <summary>
    /// Wait for the next `ServerEvent` whose `in_reply_to` matches
    /// <paramref name="requestId"/>. The reader loop completes the
    /// matching TaskCompletionSource when a reply arrives. If the
    /// cancellation token fires the task is cancelled; if the session
    /// disconnects first it faults with InvalidOperationException. The
    /// waiter is removed from the wait-list in either case.
    /// </summary>
    public Task<ServerEvent> AwaitReplyAsync(uint requestId, CancellationToken ct)
    {
        if (requestId == 0)
            throw new ArgumentException("requestId must be non-zero", nameof(requestId));

        var tcs = new TaskCompletionSource<ServerEvent>(TaskCreationOptions.RunContinuationsAsynchronously);
        // A duplicate id throws instead of replacing the waiter, so an earlier caller's task is
        // never orphaned.
        if (!_replyWaiters.TryAdd(requestId, tcs))
            throw new InvalidOperationException($"awaiter for request_id {requestId} already registered");

        if (ct.CanBeCanceled)
        {
            // Register the cancel-side cleanup. If the cancel fires while
            // we're waiting, we tear down the TCS so the awaiter sees
            // OperationCanceledException instead of a stuck task.
            ct.Register(() =>
            {
                // TryRemove races with the reader's TryRemove, so exactly one side resolves the
                // task.
                if (_replyWaiters.TryRemove(requestId, out var t)) t.TrySetCanceled(ct);
            });
        }

        return tcs.Task;
    }

    /// <summary>True if any state-subscriber channels are open.</summary>
    internal bool HasSubscribers => !_subs.IsEmpty;

    /// <summary>
    /// Per-event broadcast: every applied ServerEvent is fanned out to all subscriber channels.
    /// Caller composes coalescing on top if needed — the channel just gives each subscriber its
    /// own queue + drain cadence.
    /// </summary>
    public (ChannelReader<ServerEvent> Reader, IDisposable Cancellation) Subscribe()
    {
        // With DropWrite, a subscriber more than 128 events behind silently loses newer events;
        // the writer never blocks.
        var ch = Channel.CreateBounded<ServerEvent>(new BoundedChannelOptions(128)
        {
            FullMode = BoundedChannelFullMode.DropWrite, // UI side wants latest-wins, not back-pressure
            SingleReader = true,
            SingleWriter = true,
        });
        long id = Interlocked.Increment(ref _nextSubId);
        _subs[id] = ch;
        return (ch.Reader, new SubCanceller(this, id));
    }

    private sealed class SubCanceller(Session s, long id) : IDisposable
    {
        public void Dispose()
        {
            if (s._subs.TryRemove(id, out var ch)) ch.Writer.TryComplete();
        }
    }

    private async Task ReadLoopAsync()
    {
        ServerEvent? currentEvent = null;
        try
        {
            await foreach (var evt in _conn.ReadAsync().ConfigureAwait(false))
            {
                currentEvent = evt;

                // Apply to shared state + fan out. Subscribers are notified
                // outside the state lock to avoid handlers re-entering.
                try
                {
                    // ApplyEvent contains reducer faults itself, so this catch only sees faults
                    // from the watermark and prediction preamble.
                    ApplyEvent(evt);
                }
                catch (Exception applyEx)
                {
                    // Faults outside the reducer's own containment must not abort the reader loop:
                    // log, count, continue.
                    Console.Error.WriteLine($"[Session] apply preamble threw for {evt.PayloadCase}: {applyEx}");
                    lock (_stateLock)
                    {
                        _applyFaults++;
                    }
                }

                // The wire log gets the SAME event regardless of subscription state.
                if (_wireLog is not null) await _wireLog.AppendInboundAsync(evt).ConfigureAwait(false);

                // Fan-out and reply wake-up happen after ApplyEvent releases the lock. A
                // subscriber or awaiter reading Snapshot therefore already sees this event
                // applied.
                FanOut(evt);

                // Reply-correlated wake-up: any awaiter waiting on this
                // `in_reply_to` gets the event. TryRemove is atomic, so the
                // TCS is resolved exactly once; the awaiter's continuation
                // runs asynchronously (TaskCreationOptions.RunContinuationsAsynchronously)
                // so we don't block the reader on continuation work.
                if (evt.InReplyTo != 0 && _replyWaiters.TryRemove(evt.InReplyTo, out var waiter))
                    waiter.TrySetResult(evt);

                if (_eventLog is not null) await _eventLog.AppendAsync(evt).ConfigureAwait(false);
            }
        }
        catch (Exception ex)
        {
            // TCP-read terminations are ordinary; anything else ends the session too, so log it.
            if (ex is not (System.IO.IOException or OperationCanceledException or SocketException))
                Console.Error.WriteLine($"[Session] read loop terminated applying {currentEvent?.PayloadCase}: {ex}");
        }
        finally
        {
            // Marks the session closed, completes subscriber channels and fails
            // pending reply awaiters, so no caller hangs on a dead session.
            FinalizeDisconnect();
        }
    }

    private void FinalizeDisconnect()
    {
        SessionState previous;
        string finalDisconnectReason;
        lock (_stateLock)
        {
            // Guarded so a second call, for example after the read loop ends again, fires no
            // duplicate state-change event.
            if (_connectionState == SessionState.Closed) return;
            previous = _connectionState;
            _connectionState = SessionState.Closed;
            _gameState.LoggedIn = false;
            var readerReason = Volatile.Read(ref _disconnectArgsReason) ?? "";
            if (string.IsNullOrEmpty(_gameState.DisconnectReason))
                _gameState.DisconnectReason = readerReason;
            finalDisconnectReason = _gameState.DisconnectReason ?? readerReason;
            _stateVersion++;
        }

        // Subscribers are closed and waiters failed outside the lock, and the event is raised
        // outside it too, so handlers may call back into the session.
        CloseAllSubs();

        ConnectionStateChanged?.Invoke(this, new()
        {
            PreviousState = previous,
            NewState = SessionState.Closed,
            Reason = finalDisconnectReason,
        });
    }

    /// <summary>
    /// Fire one snapshot-refresh task for the given view. Coalesces —
    /// at most one re-snap per kind in flight. Refresh failures stay
    /// scoped to the background task.
    /// </summary>
    private void RequestViewResnap(ViewKind kind)
    {
        // ViewKind 0 never names a view. Ignore it and any newer kind this
        // build's array dimension doesn't know rather than indexing past
        // the arrays.
        int idx = (int)kind;
        // Called with _stateLock held from ApplyEvent, so the flag check and set need no extra
        // lock. The background task clears the flag under the lock itself, because it runs after
        // ApplyEvent has released it.
        if (idx <= 0 || idx >= _resnapInFlight.Length) return;
        if (_resnapInFlight[idx]) return; // already on it
        _resnapInFlight[idx] = true;
        // The snapshot request runs on the thread pool rather than inline, because ApplyEvent
        // holds _stateLock and runs on the reader thread.
        _ = Task.Run(async () =>
        {
            try
            {
                await RequestSnapshotAction.RunAsync(this, kind, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"[Session] view-resnap {kind} task threw: {ex.GetType().Name}: {ex.Message}");
            }
            finally
            {
                lock (_stateLock) _resnapInFlight[idx] = false;
            }
        });
    }

    private void ApplyEvent(ServerEvent evt)
    {
        lock (_stateLock)
        {
            // Secondary watermark — tracks the highest applied global sequence,
            // used for the ResumeRequest fast path.
            if (evt.ServerSeq > _lastServerSeq) _lastServerSeq = evt.ServerSeq;

            bool dropped = false;
            // Kinds at 0 or beyond the array length skip gap and reorder tracking entirely, and
            // the event still reaches the reducer undropped.
            var kind = (int)evt.ViewKind;
            if (kind > 0 && kind < _lastViewSeq.Length)
            {
                var last = _lastViewSeq[kind];
                // A gap needs a previous mark: with last == 0 the first frame of a kind is
                // accepted whatever its sequence, so a session joining mid-stream does not count a
                // phantom gap. Example: last 7, incoming 10 means frames 8 and 9 were missed.
                if (evt.ViewSeq > last + 1 && last > 0)
                {
                    _gapsObserved++;
                    RequestViewResnap(evt.ViewKind);
                }
                // The mark is raised even when a gap was seen, so the frame that revealed the gap
                // is still applied and later frames compare against it.
                if (evt.ViewSeq > last)
                {
                    _lastViewSeq[kind] = evt.ViewSeq;
                }
                else if (last > 0 && evt.ViewSeq > 0)
                {
                    // The view mark already passed this frame — a reorder
                    // delivery; the reducer is told to drop it. First apply
                    // (last == 0) always proceeds; ViewSeq 0 (unstamped) is
                    // never staleness-checked.
                    dropped = true;
                }
            }

            // Self-targeted events settle the prediction ledger before the
            // reducer runs; a confirmed prediction is passed to the reducer.
            bool predictionConfirmed = false;
            switch (evt.PayloadCase)
            {
                // Only self-moves with a destination settle the ledger. Moves of other entities,
                // or a self-move without To, leave predictions pending.
                case ServerEvent.PayloadOneofCase.EntityMoved:
                    if (evt.EntityMoved.Serial == _gameState.CharacterId && evt.EntityMoved.To is not null)
                        predictionConfirmed = _prediction.OnSelfMove(evt.InReplyTo,
                            evt.EntityMoved.To.X, evt.EntityMoved.To.Y, evt.EntityMoved.Facing);
                    break;
                case ServerEvent.PayloadOneofCase.EntityTurned:
                    if (evt.EntityTurned.Serial == _gameState.CharacterId)
                        predictionConfirmed = _prediction.OnSelfTurn(evt.InReplyTo, evt.EntityTurned.Facing);
                    break;
                // A refused self action restores the position recorded before its prediction.
                case ServerEvent.PayloadOneofCase.CommandRejected:
                    // Only a rejection matched through InReplyTo restores the position. The
                    // restore happens before the reducer runs, so the reducer sees the rolled-back
                    // coordinates.
                    if (_prediction.OnReject(evt.InReplyTo) is (var x, var y, var facing))
                    {
                        _gameState.X = x;
                        _gameState.Y = y;
                        _gameState.Facing = facing;
                    }
                    break;
                // An item result drops pending predictions without restoring a position.
                case ServerEvent.PayloadOneofCase.UseItemResult:
                    _prediction.Discard();
                    break;
            }

            try
            {
                // The probe runs inside the same try as the reducer, so its exceptions take the
                // same path: fault counter plus a re-snapshot of that view.
                ApplyFaultProbe?.Invoke(evt); // test seam — throws exercise the fault path beside the real reducer
                var result = GameStateReducer.Apply(_gameState, evt, dropped, _serverClock, predictionConfirmed);
                if (result.NewResumeToken is { } newToken)
                    _resumeToken = newToken;
            }
            catch (Exception ex)
            {
                // One reducer bug must not escape to the reader loop and kill it.
                // Contain the fault to this event: the bug still surfaces (stderr + the counter),
                // and a targeted re-snapshot recovers the affected view.
                Console.Error.WriteLine($"[Session] reducer threw applying {evt.PayloadCase} " +
                    $"(view {evt.ViewKind}/{evt.ViewSeq}): {ex}");
                _applyFaults++;
                // A fault on an event whose kind is 0 or unknown requests no re-snapshot, because
                // RequestViewResnap ignores those kinds.
                RequestViewResnap(evt.ViewKind);
            }
            // Bumped even on a dropped or faulted event, so renderers always re-read after an
            // apply.
            _stateVersion++;
        }
    }

    /// <summary>
    /// Advance live visual effects and body animations on each draw. Visuals are presentation only.
    /// </summary>
    internal void AdvanceAnimations(float deltaMs)
    {
        // Reads the counts without the lock as a cheap early exit. A stale read only skips or adds
        // one frame's advance.
        if (_gameState.ActiveAnimations.Count == 0 &&
            _gameState.VisibleEntities.Count == 0 &&
            _gameState.DyingEntities.Count == 0) return;
        lock (_stateLock)
        {
            AnimationSystem.Advance(_gameState, deltaMs);
            _stateVersion++;
        }
    }

    /// <summary>
    /// Fill in effect frame count + interval for any in-flight
    /// EffectAnimation matching <paramref name="effectId"/> that
    /// hasn't been resolved yet (the effect started before the client
    /// knew its metadata). Updates every matching animation, not just
    /// the newest, so a second cast of the same effect during the first
    /// one's window also benefits. Thread-safe; called after an async
    /// metadata probe completes.
    /// </summary>
    internal void ResolveEffectMetadata(uint effectId, int frameCount, int frameIntervalMs, EffectBlendMode blendMode)
    {
        if (frameCount <= 0 || frameIntervalMs <= 0) return;
        lock (_stateLock)
        {
            bool changed = false;
            foreach (var anim in _gameState.ActiveAnimations)
            {
                if (anim.EffectId != effectId) continue;
                // Only unresolved animations are patched; a frame count already set is never
                // overwritten.
                if (anim.FrameCount != 0) continue;
                anim.FrameCount = frameCount;
                anim.FrameIntervalMs = frameIntervalMs;
                anim.BlendMode = blendMode;
                changed = true;
            }
            if (changed) _stateVersion++;
        }
    }

    /// <summary>
    /// Patch <c>FrameCount</c> onto the entity's body-animation overlay when the
    /// async probe resolves; a non-positive count clears the overlay. No-op when
    /// the overlay changed kind or already has a frame count. Mirror of
    /// <see cref="ResolveEffectMetadata"/>.
    /// </summary>
    internal void ResolveBodyAnimationFrameCount(uint serial, Assets.BodyAnimationKind kind, int frameCount)
    {
        lock (_stateLock)
        {
            if (_gameState.VisibleEntities.TryGetValue(serial, out var entity) &&
                entity.ActiveBodyAnimation is { } overlay &&
                overlay.Kind == kind &&
                overlay.FrameCount == 0)
            {
                // A non-positive count removes the overlay instead of leaving an animation with no
                // frames.
                if (frameCount > 0) overlay.FrameCount = frameCount;
                else entity.ActiveBodyAnimation = null;
                _stateVersion++;
            }
        }
    }

    /// <summary>
    /// Monster-attack twin of ResolveBodyAnimationFrameCount: patch FrameCount
    /// onto the entity's ActiveBodyAnimation when the async probe resolves,
    /// whatever the overlay's kind, as long as it has no frame count yet.
    /// </summary>
    internal void ResolveMonsterAnimationFrameCount(uint serial, int frameCount)
    {
        lock (_stateLock)
        {
            if (_gameState.VisibleEntities.TryGetValue(serial, out var entity) &&
                entity.ActiveBodyAnimation is { FrameCount: 0 } overlay)
            {
                if (frameCount > 0) overlay.FrameCount = frameCount;
                else entity.ActiveBodyAnimation = null;
                _stateVersion++;
            }
        }
    }

    private void FanOut(ServerEvent evt)
    {
        foreach (var kv in _subs)
            kv.Value.Writer.TryWrite(evt);
    }

    private void CloseAllSubs()
    {
        // Completing the writers ends each subscriber's read loop normally rather than with an
        // error.
        foreach (var kv in _subs) kv.Value.Writer.TryComplete();
        _subs.Clear();
        // Drain awaiters as well — a reply-await caller blocked on a TCS
        // would otherwise hang indefinitely if the reader exited without
        // seeing their reply. SetException lets the awaiter observe the
        // disconnect.
        foreach (var kv in _replyWaiters)
            kv.Value.TrySetException(new InvalidOperationException("session disconnected before reply arrived"));
        _replyWaiters.Clear();
    }

    public async ValueTask DisposeAsync()
    {
        // Subscribers and waiters are drained before the connection is disposed. The reader's
        // later finalize finds empty dictionaries but still marks the state closed.
        CloseAllSubs();
        ConnectionQuality.Dispose();
        await _conn.DisposeAsync();
    }
}

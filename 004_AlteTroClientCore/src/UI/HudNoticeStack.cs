namespace AlteTro.Client.Core.UI;

/// <summary>One live ambient notice the world surface might draw. The stack mints ids; callers
/// hand render bodies and let go. Expiry is a deadline, never a remaining count: a frame that
/// stalls past the deadline lets the next <see cref="HudNoticeStack.Expire"/> drop the notice
/// instead of replaying a queue.</summary>
public readonly record struct LiveHudNotice(
    long Id,
    HudNoticeKind Kind,
    string Header,
    string Body,
    string Detail,
    int TtlMs,
    long ExpiresAtMs);

/// <summary>What happened when a notice was pushed: the note that is now live, and the id this
/// push displaced once the stack was full, so the caller can detach the displaced node on the
/// same tick instead of letting it linger until its original deadline.</summary>
public readonly record struct HudNoticePush(LiveHudNotice Note, long? Displaced);

/// <summary>Bounded, deadline-driven pile of ambient notices. Pure state: no engine types, no
/// wall clock; every mutation takes the caller's <c>nowMs</c> so the client can drive it
/// from its own counter and a test can script it without stubbing anything.
///
/// No matter how or over what timescale it is pushed to or expired, at most
/// <see cref="Capacity"/> notices are ever live, so the ambient lane can neither flood the
/// viewport nor leave a wall behind. Admission evicts the notice closest to expiring rather
/// than the oldest.</summary>
public sealed class HudNoticeStack
{
    /// <summary>The pile never holds more than this many live notices.</summary>
    public const int Capacity = 3;

    /// <summary>No notice stays up for less than this. Below one second a toast is not read; it
    /// is seen flickering, which is worse than not speaking at all.</summary>
    public const int MinTtlMs = 1000;

    /// <summary>Nor stays up for more than this, so a caller cannot pin the viewport just by
    /// asking for a long life. Persistent status belongs on a panel that does not expire.</summary>
    public const int MaxTtlMs = 60000;

    /// <summary>Header is the only text a beginner is guaranteed to read, so it truncates hardest.
    /// The cap is in UTF-16 code units, and truncation never splits a surrogate half.</summary>
    public const int MaxHeaderChars = 64;

    /// <summary>Body is clipped here so one oversized push cannot resize the pile. Long help text
    /// belongs in a transcript row, not on a screen element that cannot hold it.</summary>
    public const int MaxBodyChars = 280;

    /// <summary>How long a deferred notice may wait before the caller is expected to admit it
    /// immediately. Past this point being late is worse than being in the way.</summary>
    public const int MaxHeldMs = 30000;

    /// <summary>
    /// Admission order is kept, oldest first, so Visible and the newest-first snapshot can both be
    /// read straight off this list.
    /// </summary>
    private readonly List<LiveHudNotice> _live = new(Capacity);
    /// <summary>
    /// Each entry keeps its enqueue time beside the note, because the note's own ExpiresAtMs stays
    /// zero until Release stamps it.
    /// </summary>
    private readonly List<(LiveHudNotice Note, long EnqueuedAtMs)> _deferred = new(Capacity);
    /// <summary>
    /// Never reset, not even by Clear, so every id handed out is unique for the life of the stack.
    /// </summary>
    private long _nextId;

    /// <summary>What is on screen right now, in admission order (oldest first).</summary>
    public IReadOnlyList<LiveHudNotice> Visible => _live;

    /// <summary>How many notices are live. Never exceeds <see cref="Capacity"/>.</summary>
    public int Count => _live.Count;

    /// <summary>What is waiting for the drain, in queue order.</summary>
    public IReadOnlyList<LiveHudNotice> Deferred => _deferred.ConvertAll(static entry => entry.Note);

    /// <summary>Adds a notice. Ambient pushes go straight up, and when the pile is already full
    /// the notice closest to expiring is evicted to make room.
    ///
    /// <paramref name="defer"/> holds the notice for the drain instead. The deferred queue is
    /// capped at <see cref="Capacity"/> too, evicting its oldest entry, so an arbitrarily long
    /// deferral cannot grow it.</summary>
    public HudNoticePush Push(HudNoticeKind kind, string? header, string? body, string? detail, int ttlMs, long nowMs, bool defer = false)
    {
        if (defer)
        {
            return Defer(kind, header, body, detail, ttlMs, nowMs);
        }

        // Stays null unless the pile was full, so a caller only detaches a node when one was
        // actually evicted.
        long? displaced = null;
        if (_live.Count >= Capacity)
        {
            var soonest = 0;
            // Strict less-than keeps the earliest index on a tie, so among equal deadlines the
            // oldest admitted notice goes first.
            for (var i = 1; i < _live.Count; i++)
            {
                if (_live[i].ExpiresAtMs < _live[soonest].ExpiresAtMs)
                {
                    soonest = i;
                }
            }

            displaced = _live[soonest].Id;
            _live.RemoveAt(soonest);
        }

        // Example: a 200 ms request lives 1000 ms and a 90000 ms request lives 60000 ms;
        // ExpiresAtMs is nowMs plus the clamped value.
        var clampedTtl = Math.Clamp(ttlMs, MinTtlMs, MaxTtlMs);
        // Detail shares the body cap, so at most 64 + 280 + 280 code units of text come from one
        // push.
        var note = new LiveHudNotice(++_nextId, kind, Clip(header, MaxHeaderChars), Clip(body, MaxBodyChars), Clip(detail, MaxBodyChars), clampedTtl, nowMs + clampedTtl);
        _live.Add(note);
        return new HudNoticePush(note, displaced);
    }

    private HudNoticePush Defer(HudNoticeKind kind, string? header, string? body, string? detail, int ttlMs, long nowMs)
    {
        long? displaced = null;
        // The deferred queue evicts its oldest entry, unlike the live pile, which evicts the
        // soonest to expire.
        if (_deferred.Count >= Capacity)
        {
            displaced = _deferred[0].Note.Id;
            _deferred.RemoveAt(0);
        }

        // ExpiresAtMs is left at zero because the countdown only starts at Release; nothing reads
        // it while the note is deferred.
        var note = new LiveHudNotice(++_nextId, kind, Clip(header, MaxHeaderChars), Clip(body, MaxBodyChars), Clip(detail, MaxBodyChars), Math.Clamp(ttlMs, MinTtlMs, MaxTtlMs), 0);
        _deferred.Add((note, nowMs));
        return new HudNoticePush(note, displaced);
    }

    /// <summary>Whether any notice is waiting for the drain.</summary>
    public bool Deferring => _deferred.Count > 0;

    /// <summary>Whether the oldest deferred notice has waited past <see cref="MaxHeldMs"/>, the
    /// cue for the caller to admit it immediately instead of waiting again.</summary>
    public bool HeldTooLong(long nowMs) => _deferred.Count > 0 && nowMs - _deferred[0].EnqueuedAtMs >= MaxHeldMs;

    /// <summary>Admits everything waiting, starting its lifetime at <paramref name="nowMs"/>
    /// rather than at push time, so a held notice still gets its full time to be read. Returns
    /// what the caller must detach: the evictions it caused by filling a pile that live pushes
    /// had topped up.</summary>
    public IReadOnlyList<long> Release(long nowMs)
    {
        if (_deferred.Count == 0)
        {
            return [];
        }

        // Copied before clearing so that Admit works on a settled state; the queue is empty again
        // before any live eviction happens.
        var held = _deferred.ToArray();
        _deferred.Clear();

        List<long>? displaced = null;
        foreach (var (note, _) in held)
        {
            // Each note gets a fresh deadline from the release time. Example: TtlMs 5000 released
            // at 12000 expires at 17000, whatever its push time was.
            var stamped = note with { ExpiresAtMs = nowMs + note.TtlMs };
            // Holding up to three deferred notices can evict notices admitted earlier in this same
            // loop, so a displaced id may belong to a note released in this same call.
            if (Admit(stamped) is { } evicted)
            {
                (displaced ??= []).Add(evicted);
            }
        }

        return displaced ?? (IReadOnlyList<long>)[];
    }

    /// <summary>
    /// Same soonest-to-expire eviction as Push, minus clamping and id minting, which the deferred
    /// note already went through.
    /// </summary>
    private long? Admit(LiveHudNotice note)
    {
        long? displaced = null;
        if (_live.Count >= Capacity)
        {
            var soonest = 0;
            for (var i = 1; i < _live.Count; i++)
            {
                if (_live[i].ExpiresAtMs < _live[soonest].ExpiresAtMs)
                {
                    soonest = i;
                }
            }

            displaced = _live[soonest].Id;
            _live.RemoveAt(soonest);
        }

        _live.Add(note);
        return displaced;
    }

    /// <summary>Ends every notice whose deadline has passed and returns their ids so the caller
    /// can detach the matching nodes. Expired notices are dropped outright: a frame that stalled
    /// past several deadlines must not start replaying each one.</summary>
    public IReadOnlyList<long> Expire(long nowMs)
    {
        List<long>? expired = null;
        // Walks backwards so RemoveAt does not shift entries that are still to be checked. Ids
        // therefore come out newest first.
        for (var i = _live.Count - 1; i >= 0; i--)
        {
            // Inclusive: a notice whose deadline equals nowMs is already gone.
            if (_live[i].ExpiresAtMs <= nowMs)
            {
                (expired ??= []).Add(_live[i].Id);
                _live.RemoveAt(i);
            }
        }

        return expired ?? (IReadOnlyList<long>)[];
    }

    /// <summary>Removes one notice early, for example when the player clicks its toast — live or
    /// still deferred, since a click on either is a dismissal. False when it is neither.</summary>
    public bool Dismiss(long id)
    {
        for (var i = 0; i < _live.Count; i++)
        {
            if (_live[i].Id == id)
            {
                _live.RemoveAt(i);
                return true;
            }
        }

        for (var i = 0; i < _deferred.Count; i++)
        {
            if (_deferred[i].Note.Id == id)
            {
                _deferred.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    /// <summary>Drops everything, for logout or a hard client reset. Ids keep climbing so a
    /// stale detach callback arriving late cannot collide with a fresher notice.</summary>
    public void Clear()
    {
        _live.Clear();
        _deferred.Clear();
    }

    /// <summary>How much of this notice's life remains, in [0, 1], for drawing a countdown bar.
    /// Zero for an id that is not live, so a missed expiry reads as already over.</summary>
    public float RemainingFraction(long id, long nowMs)
    {
        foreach (var note in _live)
        {
            if (note.Id == id)
            {
                var remaining = note.ExpiresAtMs - nowMs;
                // The Min guards a note whose deadline lies further ahead than its TtlMs, for
                // example when nowMs runs behind the time it was pushed at.
                return remaining <= 0 ? 0f : Math.Min(1f, (float)remaining / note.TtlMs);
            }
        }

        return 0f;
    }

    /// <summary>Everything the surface must show: the live notices newest first, then the
    /// deferred ones, also newest first and flagged as deferred so the render layer knows they
    /// have no live countdown yet.</summary>
    public IReadOnlyList<HudNoticeView> SnapshotNewestFirst(long nowMs)
    {
        if (_live.Count == 0 && _deferred.Count == 0)
        {
            return [];
        }

        var views = new HudNoticeView[_live.Count + _deferred.Count];
        for (var i = 0; i < _live.Count; i++)
        {
            var note = _live[_live.Count - 1 - i];
            var remaining = note.ExpiresAtMs - nowMs;
            // The long remainder is capped to int range. An already-passed deadline that Expire
            // has not yet swept shows as zero.
            views[i] = new HudNoticeView(note.Id, note.Kind, note.Header, note.Body, note.Detail, remaining <= 0 ? 0 : (int)Math.Min(remaining, int.MaxValue), false);
        }

        for (var i = 0; i < _deferred.Count; i++)
        {
            var note = _deferred[_deferred.Count - 1 - i].Note;
            // A deferred view carries its full TTL, since that is what it will get once released.
            views[_live.Count + i] = new HudNoticeView(note.Id, note.Kind, note.Header, note.Body, note.Detail, note.TtlMs, true);
        }

        return views;
    }

    /// <summary>
    /// Null, empty and all-whitespace input all become the empty string. Trimming happens before
    /// measuring, so padding never uses up the cap.
    /// </summary>
    private static string Clip(string? text, int max)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        var trimmed = text.Trim();
        if (trimmed.Length <= max)
        {
            return trimmed;
        }

        var cut = max;
        // If the last kept unit is a high surrogate, cutting one earlier keeps the pair together.
        // The result may then be max minus one units long.
        if (char.IsHighSurrogate(trimmed[cut - 1]))
        {
            cut--;
        }

        return trimmed[..cut];
    }
}

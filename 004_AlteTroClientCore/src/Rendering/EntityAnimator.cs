using System;
using System.Collections.Generic;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Owns per-entity animation state for one play session.
/// </summary>
/// <remarks>
/// Lifecycle per frame:
/// <list type="number">
/// <item><description>Host calls <see cref="Reconcile"/> once per tick with the freshest snapshot and the list of visible drawables.</description></item>
/// <item><description>Host calls <see cref="AdvanceTweens"/> every frame.</description></item>
/// <item><description>Host queries <see cref="TryGetState"/> per drawable to build the step-mod + pixel-position at draw time.</description></item>
/// </list>
/// </remarks>
public sealed class EntityAnimator
{
    /// <summary>
    /// Walk has 4 stepping phases, <c>1..WalkPhaseCount</c>, plus the resting phase <c>0</c>.
    /// Must agree with both <see cref="AdvanceTweens"/>'s phase-progress formula and
    /// <see cref="EntityDrawListBuilder.ResolveRenderPositionF"/>.
    /// </summary>
    public const int WalkPhaseCount = 4;

    private readonly IClock _clock;
    private readonly int _tweenDurationMs;
    // Snapshot.MapId == 0 during the cold-bootstrap window before the first
    // MapChanged arrives. Tracking 0 here would cause a bogus eviction when
    // the first real map id lands. 0 ↔ "not yet observed".
    private uint _lastSeenMapId;

    private readonly Dictionary<uint, EntityAnimState> _state = new();

    public EntityAnimator(IClock clock, int tweenDurationMs)
    {
        _clock = clock;
        _tweenDurationMs = tweenDurationMs;
    }

    /// <summary>
    /// Look up the per-entity state by serial. Returns <c>false</c> when the
    /// drawable is newly-seen and has not yet been reconciled — host should
    /// render the drawable without InterpOffset or step-mod in that case.
    /// Struct is returned <b>by value</b>; mutate via subsequent <see cref="Reconcile"/> or
    /// <see cref="AdvanceTweens"/> calls.
    /// </summary>
    public bool TryGetState(uint serial, out EntityAnimState state) =>
        _state.TryGetValue(serial, out state!);

    /// <summary>
    /// Diff the freshest snapshot against prior per-entity state and kick off
    /// any walk-tween that the snapshot advertises. Call <b>only</b> on
    /// <c>Tick</c> events — per-frame calls would re-trigger walks for
    /// entities sitting still across multiple renders.
    /// </summary>
    public AnimReconcileResult Reconcile(GameState snap, IReadOnlyList<Drawable> drawables)
    {
        // The clock is read once so every walk started in this call shares one start time.
        var now = _clock.NowMs;
        // A map change clears all state, so nothing tweens from a tile on the old map; the first
        // non-zero id only records the map.
        if (_lastSeenMapId != 0 && snap.MapId != _lastSeenMapId)
        {
            _state.Clear();
        }

        _lastSeenMapId = snap.MapId;

        ulong? selfWalkEnd = null;
        // Track which serials are still present after this reconcile, then
        // evict the rest. Without this the dictionary grows unbounded over
        // a session.
        var present = new HashSet<uint>();
        foreach (var d in drawables)
        {
            // Only aislings and monsters walk; items, foreground tiles and ground effects get no
            // state and are evicted below.
            if (d.Kind != DrawableKind.Aisling && d.Kind != DrawableKind.Monster)
            {
                continue;
            }

            present.Add(d.Serial);

            if (!_state.TryGetValue(d.Serial, out var cur))
            {
                // A first sighting starts at rest on its tile, so a newly seen entity never slides
                // in from elsewhere.
                _state[d.Serial] = new EntityAnimState
                {
                    FromX = d.X,
                    FromY = d.Y,
                    ToX = d.X,
                    ToY = d.Y,
                    WalkStartMs = 0,
                    WalkPhase = 0,
                };
                continue;
            }

            // Same tile as the last target: nothing to start, and an in-flight tween keeps
            // running.
            if (cur.ToX == d.X && cur.ToY == d.Y)
            {
                continue;
            }

            // Only a one-tile step tweens; a jump of two or more tiles, or a diagonal one
            // (distance 2), snaps to the new tile at rest.
            var manhattan = Math.Abs(d.X - cur.ToX) + Math.Abs(d.Y - cur.ToY);
            if (manhattan == 1)
            {
                // The tween starts from the previous target, not from where the sprite is drawn,
                // so a step taken mid-tween restarts from the tile just reached.
                cur.FromX = cur.ToX;
                cur.FromY = cur.ToY;
                cur.ToX = d.X;
                cur.ToY = d.Y;
                cur.WalkStartMs = now;
                cur.WalkPhase = 1;
                if (d.Serial == snap.CharacterId)
                {
                    // Only the local character's step reports an end time, e.g. now 5000 with 200
                    // ms gives 5200; null when self did not step this call.
                    selfWalkEnd = now + (ulong)_tweenDurationMs;
                }
            }
            else
            {
                cur.FromX = d.X;
                cur.FromY = d.Y;
                cur.ToX = d.X;
                cur.ToY = d.Y;
                cur.WalkStartMs = 0;
                cur.WalkPhase = 0;
            }

            // The state is a struct copy, so it must be written back to take effect.
            _state[d.Serial] = cur;
        }

        // Keys are gathered first because a dictionary cannot be removed from while it is being
        // enumerated.
        var evict = new List<uint>();
        foreach (var key in _state.Keys)
        {
            if (!present.Contains(key))
            {
                evict.Add(key);
            }
        }

        foreach (var key in evict)
        {
            _state.Remove(key);
        }

        return new AnimReconcileResult(selfWalkEnd);
    }

    /// <summary>
    /// Advance in-flight walk tweens. Returns <c>true</c> when at least one
    /// entity is still mid-tween or finished its tween during this call — host
    /// should request a follow-up frame so the next <see cref="AdvanceTweens"/>
    /// call runs without waiting on input. Per-frame callers (host render loop)
    /// own the cadence; this method does not schedule itself.
    /// </summary>
    public bool AdvanceTweens()
    {
        if (_state.Count == 0)
        {
            return false;
        }

        var now = _clock.NowMs;
        var anyMoving = false;
        // The keys are copied because entries are reassigned inside the loop.
        foreach (uint key in new List<uint>(_state.Keys))
        {
            var s = _state[key];
            if (s.WalkPhase == 0)
            {
                continue;
            }

            // The unsigned difference is cast to long so the comparison and phase division work in
            // signed milliseconds.
            var elapsed = (long)(now - s.WalkStartMs);
            if (elapsed >= _tweenDurationMs)
            {
                s.FromX = s.ToX;
                s.FromY = s.ToY;
                s.WalkPhase = 0;
                s.WalkStartMs = 0;
                _state[key] = s;
                // A tween that finished in this call still returns true so the host draws the
                // resting frame.
                anyMoving = true;
                continue;
            }

            // Map the [0, _tweenDurationMs) elapsed window onto walk phases 1..WalkPhaseCount.
            // (elapsed / phaseMs) + 1 = phase, clamped to WalkPhaseCount so the final
            // few milliseconds before the tween completes still read as the last
            // stepping phase instead of overflowing the manifest.
            var phaseMs = _tweenDurationMs / (double)WalkPhaseCount;
            // Example with 200 ms: phaseMs is 50, so elapsed 0..49 gives phase 1, 50..99 phase 2,
            // and 150..199 phase 4.
            var phaseProgress = 1 + Math.Min(WalkPhaseCount - 1, (int)(elapsed / phaseMs));
            if (phaseProgress != s.WalkPhase)
            {
                s.WalkPhase = phaseProgress;
                _state[key] = s;
                anyMoving = true;
                continue;
            }

            // Phase unchanged but elapsed < _tweenDurationMs, so still keep the
            // host's redraw loop running for smooth interpolation.
            anyMoving = true;
        }

        return anyMoving;
    }
}

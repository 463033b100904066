using System.Collections.Generic;
using Direction = AlteTro.Networking.Protocol.Direction;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// What the movement loop should do this tick.
/// </summary>
public enum MovementIntent
{
    /// <summary>Nothing held, or gated — send nothing.</summary>
    None,

    /// <summary>
    /// Face the held direction WITHOUT moving: the held direction differs
    /// from the current facing.
    /// </summary>
    Turn,

    /// <summary>
    /// Step: the held direction equals the current facing.
    /// </summary>
    Walk
}

/// <summary>
/// Press/release held-direction bookkeeping and its movement decision, as a
/// PURE state machine.
///
/// Push the DOWN event for each direction key; RELEASE removes only THAT
/// key, so the direction falls back to whichever key is still held (a
/// last-in-first-out stack).
///
/// A held direction that differs from the facing turns first; a hold that
/// turned waits <see cref="TurnToWalkHoldMs"/> from its press before it
/// walks.
/// </summary>
public sealed class MovementInputState
{
    /// <summary>
    /// How long after its press a hold that turned waits before it walks.
    /// </summary>
    public const ulong TurnToWalkHoldMs = 150;

    /// <summary>
    /// The last element is the key in effect. Each key code appears at most once, because Press
    /// removes any earlier entry for it first.
    /// </summary>
    readonly List<Hold> _held = new();

    public bool AnyHeld => _held.Count > 0;

    /// <summary>
    /// The direction currently in effect: the most recently pressed key
    /// still held, or null when nothing is held.
    /// </summary>
    public Direction? Active => _held.Count > 0 ? _held[^1].Direction : null;

    public void Press(int keyCode, Direction direction, ulong nowMs)
    {
        // A new press starts with Turned false at nowMs.
        var hold = new Hold(keyCode, direction, nowMs);

        // Re-pressing a held key moves it to the end in its NEW direction,
        // keeping its press time and Turned marker.
        for (int i = 0; i < _held.Count; i++)
        {
            if (_held[i].KeyCode == keyCode)
            {
                // Keeping the original press time means a re-press does not restart the 150 ms
                // turn delay.
                hold = _held[i] with { Direction = direction };
                _held.RemoveAt(i);
                break;
            }
        }

        _held.Add(hold);
    }

    /// <summary>
    /// Releasing a key that is not held does nothing.
    /// </summary>
    public void Release(int keyCode)
    {
        for (int i = 0; i < _held.Count; i++)
        {
            if (_held[i].KeyCode == keyCode)
            {
                _held.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Releases every held key at once.
    /// </summary>
    public void Clear() => _held.Clear();

    /// <summary>
    /// Drops held directions whose key is no longer physically down, for
    /// releases that never reached <see cref="Release"/>.
    /// </summary>
    public void PruneReleased(System.Func<int, bool> stillDown)
    {
        // The loop walks backwards so removals do not shift indexes still to be visited.
        for (int i = _held.Count - 1; i >= 0; i--)
            if (!stillDown(_held[i].KeyCode))
                _held.RemoveAt(i);
    }

    /// <summary>
    /// Decides this tick's movement from the most recent held key;
    /// <paramref name="gateOpen"/> tells whether movement may be sent at all.
    /// </summary>
    public MovementIntent Decide(bool gateOpen, Direction facing, ulong nowMs)
    {
        // A closed gate leaves the state untouched, so no Turned marker is set while gated.
        if (_held.Count == 0 || !gateOpen) return MovementIntent.None;

        var hold = _held[^1];
        if (facing != hold.Direction)
        {
            // The Turned mark is written back into the list, because Hold is a value type.
            _held[^1] = hold with { Turned = true };
            return MovementIntent.Turn;
        }

        // For example, a key pressed at 1000 ms that turned walks at 1150 ms at the earliest. A
        // hold that already faced the right way walks at once.
        if (hold.Turned && nowMs < hold.PressedAtMs + TurnToWalkHoldMs)
            return MovementIntent.None;

        return MovementIntent.Walk;
    }

    private readonly record struct Hold(int KeyCode, Direction Direction, ulong PressedAtMs, bool Turned = false);
}

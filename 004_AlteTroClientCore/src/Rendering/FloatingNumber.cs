using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// One captured damage/heal number awaiting its rise-and-fade. It carries
/// everything presentation needs to animate it and nothing else; evaluate it with
/// <see cref="FloatingNumberStack.Progress"/>.
/// </summary>
/// <remarks>
/// A class because these live in lists and the screen anchor is resolved in place
/// each frame.
/// </remarks>
public sealed class FloatingNumber
{
    /// <summary>Entity the number is anchored above.</summary>
    public required uint Serial { get; init; }

    /// <summary>Display string — "-1840", "+220", "-3210!" — already signed and flagged.</summary>
    public required string Text { get; init; }

    /// <summary>Colour channel — heals versus damage.</summary>
    public required bool IsHeal { get; init; }

    /// <summary>
    /// Over-time / seep number. The host renders it with its own lifetime and
    /// motion (see <see cref="FloatingNumberMotion"/>).
    /// </summary>
    public required bool Passive { get; init; }

    /// <summary>
    /// Creation time and lifetime share the clock used by Spawn and Evict.
    /// </summary>
    public required long CreatedAtMs { get; init; }
    public required long LifetimeMs { get; init; }

    /// <summary>
    /// Vertical lift applied so rapid-fire numbers stack instead of overlapping — set
    /// on admission as <c>depth × lineGap</c>.
    /// </summary>
    public required float StackOffset { get; init; }

    /// <summary>
    /// Last screen position in logical pixels. When <c>HasAnchor</c> is false the
    /// anchor entity is off the screen, so the host reuses these last-resolved
    /// coordinates.
    /// </summary>
    public float AnchorX;

    public float AnchorY;

    /// <summary>
    /// Whether <c>AnchorX</c>/<c>AnchorY</c> reflect a visible anchor. Starts false —
    /// the host resolves it before the first draw.
    /// </summary>
    public bool HasAnchor;
}

/// <summary>
/// The number-burst bookkeeping for one viewport — capture and expiry of
/// floating numbers. The host owns one per viewport and mutates it.
/// </summary>
/// <remarks>
/// A number captured within the stack window of the previous one for the same
/// serial stacks one level deeper, up to the configured maximum depth. Burst
/// records are only cleared once every number has expired.
/// </remarks>
public sealed class FloatingNumberStack
{
    private readonly long _lifetimeMs;
    private readonly long _passiveLifetimeMs;
    private readonly long _stackWindowMs;
    private readonly float _lineGap;
    private readonly int _maxDepth;

    private readonly List<FloatingNumber> _active = new();
    private readonly Dictionary<uint, (long StartedAtMs, int Depth)> _bursts = new();

    public FloatingNumberStack(
        long lifetimeMs,
        long passiveLifetimeMs,
        long stackWindowMs,
        float lineGap,
        int maxDepth)
    {
        _lifetimeMs = lifetimeMs;
        _passiveLifetimeMs = passiveLifetimeMs;
        _stackWindowMs = stackWindowMs;
        _lineGap = lineGap;
        _maxDepth = maxDepth;
    }

    /// <summary>The numbers currently stacked, in arrival order.</summary>
    public IReadOnlyList<FloatingNumber> Active => _active;

    /// <summary>
    /// Admit one number onto the stack. Returns the new <see cref="FloatingNumber"/>,
    /// or <c>null</c> for a zero amount.
    /// </summary>
    /// <param name="serial">Entity the number anchors above.</param>
    /// <param name="amount">Signed value — positive heals, negative damages.</param>
    /// <param name="isCritical">True for the "!" mark.</param>
    /// <param name="passive">True for the seep / over-time family — only honoured for
    /// negative amounts, so a positive passive amount becomes a foreground number.</param>
    /// <param name="nowMs">Monotonic clock reading in milliseconds.</param>
    public FloatingNumber? Spawn(uint serial, int amount, bool isCritical, bool passive, long nowMs)
    {
        // Zero makes no number and leaves the burst record for this serial untouched.
        if (amount == 0)
        {
            return null;
        }

        // Passive is damage-only; keeping the gate in this type rather than
        // trusting every future caller.
        passive &= amount < 0;

        var depth = 0;
        // The window is measured from the previous number for this serial, not the first of the
        // burst, so a steady stream keeps stacking.
        if (_bursts.TryGetValue(serial, out var burst) && nowMs - burst.StartedAtMs < _stackWindowMs)
        {
            // Depth stops at the maximum, so numbers past it share the top offset and overlap.
            depth = Math.Min(burst.Depth + 1, _maxDepth);
        }

        // The record is overwritten every time, resetting the window to this number.
        _bursts[serial] = (nowMs, depth);

        var number = new FloatingNumber
        {
            Serial = serial,
            Text = FormatText(amount, isCritical),
            IsHeal = amount > 0,
            Passive = passive,
            CreatedAtMs = nowMs,
            LifetimeMs = passive ? _passiveLifetimeMs : _lifetimeMs,
            StackOffset = depth * _lineGap,
        };

        _active.Add(number);
        return number;
    }

    /// <summary>
    /// Drop every number older than its lifetime and clear the burst records only
    /// once the stack is empty.
    /// </summary>
    /// <returns>True when the set changed, so the host can redraw.</returns>
    public bool Evict(long nowMs)
    {
        var evicted = false;
        // The loop runs backwards so RemoveAt does not shift entries not yet checked.
        for (var i = _active.Count - 1; i >= 0; i--)
        {
            if (nowMs - _active[i].CreatedAtMs >= _active[i].LifetimeMs)
            {
                _active.RemoveAt(i);
                evicted = true;
            }
        }

        // Burst records stay while any number is alive, so a new hit on an entity after its
        // numbers expired still stacks if another entity's number remains.
        if (_active.Count == 0)
        {
            _bursts.Clear();
        }

        return evicted;
    }

    /// <summary>
    /// Drop the whole stack and its burst records.
    /// </summary>
    public void Clear()
    {
        _active.Clear();
        _bursts.Clear();
    }

    /// <summary>
    /// Normalized age of one number in <c>[0, 1]</c>; the host feeds it to
    /// <see cref="FloatingNumberMotion"/> to get its on-screen motion.
    /// </summary>
    public static float Progress(long nowMs, FloatingNumber number) =>
        Math.Clamp((float)(nowMs - number.CreatedAtMs) / number.LifetimeMs, 0f, 1f);

    /// <summary>
    /// Number string: damage reads "-3210",
    /// heals are signed "+220", and a critical hit appends "!".
    /// </summary>
    public static string FormatText(int amount, bool isCritical)
    {
        var text = amount > 0 ? $"+{amount}" : amount.ToString();
        return isCritical ? text + '!' : text;
    }
}

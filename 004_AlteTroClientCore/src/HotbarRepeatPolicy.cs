namespace AlteTro.Client.Core;

/// <summary>Legacy hotbar held-key behavior: spells and skills repeat while the chord is held; item activations do not.</summary>
public static class HotbarRepeatPolicy
{
    /// <summary>
    /// Any kind other than Spell or Skill, items included, never repeats on a held key.
    /// </summary>
    public static bool RepeatsOnHeldKey(HudRefKind kind) =>
        kind is HudRefKind.Spell or HudRefKind.Skill;

    /// <summary>Whether a key event may dispatch: a fresh press always; a repeated echo only while the gate still admits it.</summary>
    public static bool AllowsDispatch(bool echo, RateGate gate, ulong nowMs) =>
        !echo || gate.TryConsume(nowMs);
}

/// <summary>A fixed-interval rate gate over a caller-supplied clock. <see cref="TryConsume"/> returns true at most once per interval;
/// the first call always allows. The gate owns no time source: callers pass their own millisecond clock.
/// </summary>
public sealed class RateGate(ulong intervalMs)
{
    private readonly ulong _intervalMs = intervalMs;
    private ulong _lastFiredMs;
    private bool _hasFired;

    public bool TryConsume(ulong nowMs)
    {
        // Unsigned subtraction: a clock value earlier than the last firing wraps to a huge gap and
        // is admitted.
        if (_hasFired && nowMs - _lastFiredMs < _intervalMs)
        {
            return false;
        }

        // Only admitted calls advance the mark, so rejected echoes never extend the wait. With 200
        // ms, calls at 0, 150, 210 admit, reject, admit.
        _lastFiredMs = nowMs;
        _hasFired = true;
        return true;
    }
}

/// <summary>Admits a message unless the identical text was admitted within the relative window; any intervening text breaks
/// the run.</summary>
public sealed class RepeatMessageFilter(ulong windowMs)
{
    private readonly ulong _windowMs = windowMs;
    private string? _last;
    private ulong _lastShownMs;

    /// <summary>True when the message passes: it differs from the last shown text or the window has elapsed.</summary>
    public bool ShouldShow(string message, ulong nowMs)
    {
        // Matching text with an unsigned gap under the window is suppressed. With 1000 ms, "a" at
        // 0 shows, "a" at 500 is hidden, "b" at 600 shows, "a" at 700 shows again.
        if (_last == message && nowMs - _lastShownMs < _windowMs)
        {
            return false;
        }

        // Only shown messages update the stored text and time, so a suppressed repeat never
        // restarts the window.
        _last = message;
        _lastShownMs = nowMs;
        return true;
    }
}

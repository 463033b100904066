namespace AlteTro.Client.Core;

/// <summary>
/// Generic skill/spell use-window and repeated-refusal policy shared by
/// platform clients. It owns no input source, UI, or wire
/// representation and treats keys opaquely.
///
/// Hotkey path
/// <code>
/// var key = input.ItemForVKey(vk);
/// if (key is null) return;
/// if (!policy.ShouldDispatch(key, now, windowMs)) return;
/// // send UseAbility…
/// // on refusal:
/// if (policy.ShouldExplain(key, message, now))
///     _chat = LocalSystem(message);
/// </code>
///
/// Refusal messages are filtered per key by a <see cref="RepeatMessageFilter"/>.
/// </summary>
public sealed class SlotActivationPolicy<TKey> where TKey : notnull
{
    /// <summary>
    /// Two per-key maps kept separate: dispatch timestamps throttle sends, while refusal filters
    /// only throttle the explanation text.
    /// </summary>
    private readonly ulong _refusalWindowMs;
    private readonly Dictionary<TKey, ulong> _lastDispatchMs = [];
    private readonly Dictionary<TKey, RepeatMessageFilter> _refusals = [];
    private readonly Lock _gate = new();

    /// <param name="refusalWindowMs">Window handed to each key's
    /// <see cref="RepeatMessageFilter"/> for suppressing repeated refusal
    /// diagnostics. Per-key, so other skills/spells still explain
    /// themselves.</param>
    public SlotActivationPolicy(ulong refusalWindowMs = 1000) => _refusalWindowMs = refusalWindowMs;

    /// <summary>
    /// True when this key has no recorded previous use, or the previous
    /// use was ≥ <paramref name="windowMs"/> ago; stamps `nowMs` as the
    /// key's latest dispatch when true. Pure check-and-stamp: no send, no
    /// side effect beyond the bookkeeping, callable headless.
    /// </summary>
    public bool ShouldDispatch(TKey key, ulong nowMs, ulong windowMs)
    {
        using var _ = _gate.EnterScope(); // concurrent check-and-stamp must not double-fire a key
        // Unsigned subtraction: if nowMs is earlier than the stored stamp the difference wraps to
        // a huge value and the key dispatches. Example: last 5000, now 5400, window 500 gives 400
        // < 500, so the press is refused.
        if (_lastDispatchMs.TryGetValue(key, out var last) && nowMs - last < windowMs)
            return false;
        // Only accepted dispatches are stamped, so refused presses do not extend the window.
        _lastDispatchMs[key] = nowMs;
        return true;
    }

    /// <summary>
    /// True when the caller should surface this refusal diagnostic. The filter
    /// keeps a player mashing a key against a cooldown from spamming the chat
    /// log with the same refusal.
    /// </summary>
    public bool ShouldExplain(TKey key, string message, ulong nowMs)
    {
        using var _ = _gate.EnterScope();
        if (!_refusals.TryGetValue(key, out var repeat))
            _refusals[key] = repeat = new RepeatMessageFilter(_refusalWindowMs);
        return repeat.ShouldShow(message, nowMs);
    }
}

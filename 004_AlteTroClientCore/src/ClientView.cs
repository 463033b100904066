namespace AlteTro.Client.Core;

/// <summary>
/// The client's game-state read boundary for render.
///
/// The render thread reads the canonical <see cref="GameState"/> instead
/// of keeping display copies of server-pushed facts. Server deltas flow
/// through the reducer. The only render seam is to stamp the state at the
/// current clock time so cooldown remaining and effect expiry are live.
/// </summary>
public static class ClientView
{
    /// <summary>
    /// Apply one wire event to the canonical state. This is the normal play path.
    /// </summary>
    public static void Apply(GameState state, AlteTro.Networking.Protocol.ServerEvent evt, ServerClock clock)
        => GameStateReducer.Apply(state, evt, isStaleViewEvent: false, clock);

    /// <summary>
    /// Render-thread time seam: stamp remaining fields and refresh the client's
    /// derived self-roster row without moving the server's authoritative clock.
    /// </summary>
    public static void Stamp(GameState state, ServerClock clock)
    {
        // Remaining fields are stamped first so they reflect the current clock before the self
        // roster row is rebuilt.
        StampRemaining(state, clock.NowMs);
        StampSelfRosterVitals(state);
    }

    /// <summary>
    /// Stamp every time-derived surface's Remaining* at NowMs against its ExpiresAtMs,
    /// for the ability/spell/status-effect/group-buff/status-indicator slot surfaces.
    /// </summary>
    internal static void StampRemaining(GameState copy, ulong now)
    {
        foreach (var sk in copy.Skills.Values) sk.CooldownRemainingMs = RemainingFrom(sk.CooldownExpiresAtMs, now);
        foreach (var sp in copy.Spells.Values) sp.CooldownRemainingMs = RemainingFrom(sp.CooldownExpiresAtMs, now);
        // Active effects and group-member effects use the same rule: a zero or already-passed
        // expiry reads as 0 remaining.
        foreach (var ef in copy.ActiveEffects.Values) ef.RemainingMs = RemainingFrom(ef.ExpiresAtMs, now);
        foreach (var g in copy.Group)
            foreach (var ge in g.Effects) ge.RemainingMs = RemainingFrom(ge.ExpiresAtMs, now);
        // Indicators without an expiry are left untouched, so any RemainingMs they already carry
        // is kept rather than reset.
        foreach (var si in copy.StatusIndicators)
            if (si.ExpiresAtMs is { } exp) si.RemainingMs = (long)RemainingFrom(exp, now);
    }

    /// <summary>
    /// An expiry of 0 means none set and yields 0. The unsigned subtraction only runs when expiry
    /// is past now, so it cannot wrap. Gaps beyond uint.MaxValue clamp, e.g. expiry 5000 at now
    /// 3200 gives 1800.
    /// </summary>
    private static uint RemainingFrom(ulong expiresAtMs, ulong now) =>
        expiresAtMs is 0 || expiresAtMs <= now ? 0u : (uint)Math.Min(expiresAtMs - now, uint.MaxValue);

    /// <summary>
    /// Refresh the derived group-roster row for the local character from the
    /// top-level vitals and level; this is only the local row's read projection.
    /// </summary>
    internal static void StampSelfRosterVitals(GameState copy)
    {
        for (var i = 0; i < copy.Group.Count; i++)
        {
            var m = copy.Group[i];
            // Only the row whose Serial matches CharacterId is replaced; every other member's row
            // is left as the server sent it.
            if (m.Serial != copy.CharacterId) continue;
            // A new snapshot replaces the row instead of mutating it. Identity, flags, area and
            // the Effects list carry over; vitals come from the top-level state. A Level of 0
            // keeps the row's own level.
            copy.Group[i] = new GroupMemberSnapshot
            {
                Serial = m.Serial, Name = m.Name, Class = m.Class, Specialization = m.Specialization,
                Level = copy.Level != 0 ? copy.Level : m.Level, BaseLevel = m.BaseLevel,
                CurrentHp = copy.CurrentHp, MaxHp = copy.MaxHp, CurrentMp = copy.CurrentMp, MaxMp = copy.MaxMp,
                Barrier = copy.Attributes?.Barrier ?? 0,
                IsLeader = m.IsLeader, IsSelf = m.IsSelf, IsGhost = m.IsGhost,
                AreaName = m.AreaName, Effects = m.Effects,
            };
            // At most one row is refreshed, even if the Serial appears more than once.
            break;
        }
    }
}

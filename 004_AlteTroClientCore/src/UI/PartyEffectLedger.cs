namespace AlteTro.Client.Core.UI;

/// <summary>
/// What the ledger chips are drawn from and how they drain.
///
/// Both are pure for the same reason <see cref="PartyRoster"/> is: the engine's node types cannot
/// be loaded by a plain test runner, so any logic that stays down here is tested for real.
/// </summary>
public static class PartyEffectLedger
{
    /// <summary>Splits the effects into the two rows the ledger draws, each in its stable
    /// icon order and trimmed to its own side's capacity.</summary>
    ///
    /// <remarks>
    /// Written out rather than returned so the caller can reuse its own lists instead of
    /// receiving fresh ones on every update.
    ///
    /// Capacity is per side, not per row, so a full debuff side cannot crowd out the buffs.
    ///
    /// Ties on icon are broken by name: <c>List&lt;T&gt;.Sort</c> is not stable, so without a
    /// tiebreak two effects could swap places from one update to the next.
    /// </remarks>
    public static void Split(
        IEnumerable<GroupEffectSnapshot> effects,
        int capacityPerSide,
        List<GroupEffectSnapshot> buffs,
        List<GroupEffectSnapshot> debuffs)
    {
        buffs.Clear();
        debuffs.Clear();
        foreach (var effect in effects)
        {
            (effect.IsDebuff ? debuffs : buffs).Add(effect);
        }

        Finish(buffs, capacityPerSide);
        Finish(debuffs, capacityPerSide);
    }

    /// <summary>How much of its lifespan an effect has left, 0..1.</summary>
    ///
    /// <remarks>
    /// Measured against the effect's <c>DurationSecs</c>.
    ///
    /// A zero duration is permanent, so it never drains. Clamped rather than asserted on: an
    /// expiry already passed reads as empty, and a remainder longer than the duration reads
    /// as full.
    /// </remarks>
    public static float DrainFraction(GroupEffectSnapshot effect, ulong nowMs)
    {
        if (effect.DurationSecs == 0)
        {
            return 1f;
        }

        var remainingMs = effect.ExpiresAtMs > nowMs ? effect.ExpiresAtMs - nowMs : 0UL;
        // DurationSecs is in seconds and the clock is in milliseconds. Example: 30 s duration with
        // 15000 ms left gives 0.5.
        var fraction = (float)remainingMs / (effect.DurationSecs * 1000f);
        return Math.Clamp(fraction, 0f, 1f);
    }

    private static void Finish(List<GroupEffectSnapshot> side, int capacityPerSide)
    {
        side.Sort(static (a, b) =>
        {
            var byIcon = a.IconId.CompareTo(b.IconId);
            // Ordinal comparison, so the order does not change with the culture the client runs
            // under.
            return byIcon != 0 ? byIcon : string.CompareOrdinal(a.Name, b.Name);
        });

        // A negative capacity means no trimming; zero empties the side.
        if (capacityPerSide >= 0 && side.Count > capacityPerSide)
        {
            // Trimming runs after sorting, so the entries that are cut are always the ones with
            // the highest icon ids.
            side.RemoveRange(capacityPerSide, side.Count - capacityPerSide);
        }
    }
}

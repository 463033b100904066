namespace AlteTro.Client.Core.Actions;

/// <summary>
/// A predicate evaluated against the latest <see cref="GameState"/> that decides
/// whether a <see cref="RotationEntry"/> should fire before the press executes.
/// </summary>
public abstract record PolicyGuard
{
    /// <summary>Always-true guard — a press with this guard fires whenever its turn comes up.</summary>
    public static readonly PolicyGuard None = new AlwaysGuard();

    /// <summary>
    /// The private constructor means only the nested guard records can derive, so the set of guard
    /// kinds stays fixed to this file.
    /// </summary>
    private PolicyGuard() { }

    /// <summary>True when the press's cast guard is satisfied for this view + context.</summary>
    public abstract bool Holds(GameState view, in GuardContext context);

    private sealed record AlwaysGuard : PolicyGuard
    {
        public override bool Holds(GameState view, in GuardContext context) => true;
    }

    /// <summary>
    /// True when self does NOT carry a status effect whose name matches
    /// <paramref name="effectName"/> (case-insensitive). When
    /// <paramref name="refreshWithinMs"/> is non-zero, the press ALSO fires
    /// when the matching effect has fewer than that many ms of duration left
    /// — letting the rotation refresh a buff shortly before it expires
    /// instead of waiting until it's gone.
    /// </summary>
    private sealed record SelfLacksEffectGuard(string EffectName, uint RefreshWithinMs) : PolicyGuard
    {
        /// <summary>
        /// The guard is blocked by any matching effect that is permanent, or has more than
        /// RefreshWithinMs left. With a refresh of 3000, 2500 ms left fires and 4000 ms left
        /// blocks. A remaining time exactly equal to the refresh window fires.
        /// </summary>
        public override bool Holds(GameState view, in GuardContext context) =>
            !view.ActiveEffects.Values.Any(e =>
                string.Equals(e.Name, EffectName, StringComparison.OrdinalIgnoreCase)
                && (RefreshWithinMs == 0
                    || e.ExpiresAtMs == 0      // permanent effects don't refresh
                    || e.RemainingMs > RefreshWithinMs));
    }

    /// <summary>
    /// True when at least <paramref name="intervalMs"/> ms have elapsed since
    /// the engine pressed this entry against the current target. Used to space
    /// out repeat presses of a slot against the same mob.
    /// </summary>
    private sealed record RepeatAfterGuard(long IntervalMs) : PolicyGuard
    {
        public override bool Holds(GameState view, in GuardContext context)
        {
            // Spacing only applies when the last press hit the same enemy. With prev 1000 and an
            // interval of 1500, now 2400 blocks and now 2500 fires.
            if (context.LastPressMs is long prev && context.LastPressTarget == context.EnemySerial)
                return context.NowMs - prev >= IntervalMs;
            // There was no earlier press, or the target changed, so the cooldown resets and the
            // entry fires.
            return true;
        }
    }

    /// <summary>Factory for the self-stacking-effect guard.</summary>
    public static PolicyGuard SelfLacksEffect(string effectName, uint refreshWithinMs = 0) =>
        new SelfLacksEffectGuard(effectName, refreshWithinMs);
    /// <summary>Factory for the per-target-cooldown guard.</summary>
    public static PolicyGuard RepeatAfterMs(long intervalMs) => new RepeatAfterGuard(intervalMs);
}

/// <summary>
/// A single press the engine would emit if the AI thinks the player is casting/using.
/// Entries are checked in order each tick; the first whose <see cref="Guard"/>
/// holds wins.
/// </summary>
/// <param name="Target">
/// Which target this press is aimed at, chosen per row.
/// </param>
public sealed record RotationEntry(
    uint AbilityId,
    bool IsSpell,
    int Rank,
    TargetSelector Target,
    PolicyGuard? Guard = null)
{
    /// <summary>Guard applied when the caller omits one — always fires.</summary>
    public PolicyGuard Guard { get; init; } = Guard ?? PolicyGuard.None;
}

/// <summary>
/// Ordered list of presses to consider. Top entries are highest priority.
/// </summary>
/// <param name="Assail">
/// When true, the engine also assails the current target with auto-attack.
/// On by default; spell-only and skill-only profiles can turn it off so
/// they don't burn auto-attack hits.
/// </param>
public sealed record RotationDefinition(
    IReadOnlyList<RotationEntry> Entries,
    bool Assail = true);

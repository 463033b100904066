using System;
using System.Linq;

namespace AlteTro.Client.Core.Actions;

public abstract record TargetSelector
{
    public static readonly TargetSelector Enemy = new EnemySelector();
    public static readonly TargetSelector Self  = new SelfSelector();

    /// <summary>
    /// The private constructor means only the nested selector records can derive from this type, so
    /// Resolve's cases stay a closed set.
    /// </summary>
    private TargetSelector() { }

    /// <summary>
    /// With the default of 100, anyone below full HP qualifies.
    /// </summary>
    public static TargetSelector LowestHpAlly(int belowPercent = 100)
        => new LowestHpAllySelector(belowPercent);
    public static TargetSelector AllyMissingEffect(string effectName)
        => new AllyMissingEffectSelector(effectName);

    public abstract uint? Resolve(GameState view, uint enemySerial);

    // Whether a group member is on the watcher's current map, so a lowest-HP scan or a
    // missing-buff scan doesn't resolve heals/buffs at members who are elsewhere. The
    // watcher always counts, and an entry without an area name falls back to "anywhere"
    // rather than silently disabling ally targeting.
    private static bool OnThisMap(GameState view, GroupMemberSnapshot member)
        => member.IsSelf || string.IsNullOrEmpty(member.AreaName)
           || string.Equals(member.AreaName, view.MapName, StringComparison.OrdinalIgnoreCase);

    // The enemy the player is currently targeting, but only if it is still in the visible
    // window - if it has despawned there is nothing to attack.
    private sealed record EnemySelector : TargetSelector
    {
        /// <summary>
        /// A serial of 0 means no enemy is targeted.
        /// </summary>
        public override uint? Resolve(GameState view, uint enemySerial)
            => enemySerial != 0 && view.VisibleEntities.ContainsKey(enemySerial) ? enemySerial : null;
    }

    // Always the watcher themselves.
    private sealed record SelfSelector : TargetSelector
    {
        public override uint? Resolve(GameState view, uint enemySerial) => view.CharacterId;
    }

    // The lowest-HP group member on this map below BelowPercent HP, excluding ghosts and
    // members whose MaxHp is 0 (nothing has told us their HP yet). Null when everyone is
    // healthy enough - the row just doesn't fire that tick, rather than defaulting to
    // someone arbitrary.
    private sealed record LowestHpAllySelector(int BelowPercent) : TargetSelector
    {
        public override uint? Resolve(GameState view, uint enemySerial)
        {
            GroupMemberSnapshot? best = null;
            double bestRatio = double.MaxValue;
            foreach (var m in view.Group)
            {
                // Skipping MaxHp 0 also keeps the ratio below from dividing by zero.
                if (m.IsGhost || m.MaxHp == 0 || !OnThisMap(view, m)) continue;
                // The double cast keeps the fraction, for example 45/60 gives 0.75 rather than 0.
                var ratio = (double)m.CurrentHp / m.MaxHp;
                // Strict less-than means a tie keeps the earlier member in group order.
                if (ratio < bestRatio) { bestRatio = ratio; best = m; }
            }
            // When no group member qualifies, fall back to the watcher's own HP.
            if (best is null && view.MaxHp > 0)
            {
                bestRatio = (double)view.CurrentHp / view.MaxHp;
                // For example 30 of 100 HP with BelowPercent 50 gives 30 < 50, so the watcher is
                // returned.
                return bestRatio * 100 < BelowPercent ? view.CharacterId : null;
            }
            // A qualifying member above the threshold yields null here, without falling back to
            // the watcher.
            return best is not null && bestRatio * 100 < BelowPercent ? best.Serial : null;
        }
    }

    // The first group member on this map (not a ghost) with no active effect of the given
    // name - for instance a defensive buff that dropped or expired, for a row to re-cast.
    // With no group at all, the watcher if they lack it. Null otherwise.
    private sealed record AllyMissingEffectSelector(string EffectName) : TargetSelector
    {
        public override uint? Resolve(GameState view, uint enemySerial)
        {
            foreach (var m in view.Group)
            {
                if (m.IsGhost || !OnThisMap(view, m)) continue;
                if (!m.Effects.Any(e => Matches(e.Name))) return m.Serial;
            }
            // The watcher is checked only when the group is empty.
            if (view.Group.Count == 0 && !view.ActiveEffects.Values.Any(e => Matches(e.Name)))
                return view.CharacterId;
            return null;
        }

        private bool Matches(string? name)
            => string.Equals(name, EffectName, StringComparison.OrdinalIgnoreCase);
    }
}

using System.Diagnostics.CodeAnalysis;
using AlteTro.Networking;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The deterministic combat policy: an ordered <see cref="RotationDefinition"/> plus
/// per-key dispatch gating, exposed as a pure step function. The policy emits raw intents
/// (<see cref="SkillPress"/>/<see cref="BeginChantPress"/>/<see cref="UseSpellPress"/>/
/// <see cref="AssailPress"/>) for the caller to run. Channels resolve only on a time gate.
/// </summary>
/// <remarks>
/// Pure logic — no I/O, no clocks. <see cref="Decide"/> never mutates its input
/// <see cref="PolicyState"/>; it returns a new state plus the presses to send.
/// <list type="bullet">
/// <item><description>Per-key re-dispatch suppression: a rotation entry presses at most once per
/// tick and never within 0.1s of its own last dispatch — same gate for skills, spells, and
/// assail.</description></item>
/// <item><description>Serialization: at most ONE spell press per tick (never a begin-chant plus
/// a use-spell-to-resolve in the same tick) and no begin-chant while one is already
/// in flight.</description></item>
/// <item><description>Assail: <c>rotation.Assail</c> on presses whenever no channel is in flight
/// and the key's own dispatch gate allows. The attacker's heading is not
/// considered.</description></item>
/// </list>
/// </remarks>
public sealed class CombatPolicy
{
    /// <summary>The single dispatch-gate key for assail.</summary>
    private const string AssailKey = "assail";

    private readonly RotationDefinition _rotation;
    private readonly PolicyOptions _options;

    /// <summary>The rotation entries sorted by <see cref="RotationEntry.Rank"/>,
    /// <b>stably</b> (ties keep the original order). Precomputed once so
    /// <see cref="Decide"/> is free of per-tick LINQ.</summary>
    private readonly List<RotationEntry> _ordered;

    /// <summary>
    /// Constructs a policy over <paramref name="rotation"/>.
    /// </summary>
    /// <param name="rotation">The rotation to run. Only <see cref="RotationDefinition.Entries"/>
    /// and <see cref="RotationDefinition.Assail"/> are read.</param>
    /// <param name="options">Scenario toggles. <see langword="null"/> means
    /// <see cref="PolicyOptions.Optimal"/>.</param>
    public CombatPolicy(RotationDefinition rotation, PolicyOptions? options = null)
    {
        _rotation = rotation;
        // Options stay fixed for the life of the policy.
        _options = options ?? PolicyOptions.Optimal;
        // Stable sort: ties (e.g. all Ranks 0) keep the original order via the index.
        _ordered = rotation.Entries
            .Select((entry, index) => (entry, index))
            .OrderByDescending(static t => t.entry.Rank)
            .ThenBy(static t => t.index)
            .Select(static t => t.entry)
            .ToList();
    }

    /// <summary>Gets the scenario toggles this policy was constructed with.</summary>
    public PolicyOptions Options => _options;

    /// <summary>
    /// Performs one policy step against a coherent game-state view.
    /// </summary>
    /// <param name="state">The policy's dispatch-gate state (channel in flight, per-key
    /// last-dispatch times, last-spell-cast time) carried in from the previous step.</param>
    /// <param name="view">The coherent game snapshot for this decision.</param>
    /// <param name="enemySerial">The current combat partner's serial — resolves
    /// <see cref="TargetRule.Enemy"/>.</param>
    /// <param name="nowMs">The current wall-clock time in Unix-epoch milliseconds.</param>
    /// <returns>
    /// The updated state, and the presses to execute in order:
    /// <list type="number">
    /// <item><description>(a) channel resolution — if a channel's cast-time deadline has passed,
    /// its use-spell press is emitted first and no other spell press follows that
    /// tick;</description></item>
    /// <item><description>(b) assail when allowed (own key suppression, and only while no channel
    /// is in flight);</description></item>
    /// <item><description>(c) the rotation walk — up to one spell press per tick, no begin-chant
    /// while a channel is in flight, otherwise any number of skill dispatches.</description></item>
    /// </list>
    /// </returns>
    public (PolicyState NewState, IReadOnlyList<Press> Presses) Decide(
        PolicyState state, GameState view, uint enemySerial, long nowMs)
    {
        var presses = new List<Press>();
        // Copies, so Decide never mutates the incoming state's maps; Gate writes the new dispatch
        // times into this copy only.
        var dispatched = new Dictionary<string, long>(state.LastDispatchMs);
        var dispatchedTargets = new Dictionary<string, uint>(state.LastDispatchTarget);

        ChannelInFlight? channel = state.Channel;
        long spellCast = state.LastSpellCastMs;
        // Set once a spell press (channel resolve or fresh cast) is emitted this tick; it
        // blocks any further spell press in the rotation walk below.
        bool spellPressedThisTick = false;

        // (a) Channel resolution — time-gated only, never a spell-completion event.
        if (channel is not null && nowMs >= channel.EndsAtMs)
        {
            // Resolves with the ability and target captured at begin-chant, not the current
            // enemySerial.
            presses.Add(new UseSpellPress(channel.AbilityId, channel.TargetSerial));
            spellCast = nowMs;
            channel = null;
            spellPressedThisTick = true;
        }

        // Computed after resolution, so a channel that resolved this tick no longer blocks assail
        // or skills, while spellPressedThisTick still blocks further spells.
        bool channeling = channel is not null;

        // (b) Assail — pressed whenever rotation.Assail is on, no channel is in flight, and
        // the assail key's own dispatch gate allows. A channel-resolve press this tick does
        // not block it.
        if (_rotation.Assail && !channeling && Gate(dispatched, AssailKey, nowMs))
        {
            presses.Add(new AssailPress());
        }

        // (c) Rotation walk, rank-descending.
        foreach (RotationEntry entry in _ordered)
        {
            string key = entry.IsSpell ? SpellKey(entry.AbilityId) : SkillKey(entry.AbilityId);

            // The guard sees last-dispatch data from the incoming state, not this tick's copy, so
            // a press earlier in this same tick does not change what a later guard sees.
            var ctx = new GuardContext(
                state.LastDispatchMs.TryGetValue(key, out long last) ? last : (long?)null,
                state.LastDispatchTarget.TryGetValue(key, out uint lastTarget) ? lastTarget : (uint?)null,
                enemySerial,
                nowMs);
            if (!entry.Guard.Holds(view, in ctx))
            {
                continue;
            }

            if (!entry.IsSpell)
            {
                // Skill branch: known, unlocked, (optionally) off cooldown, and with a
                // resolvable target.
                if (!view.Skills.TryGetValue(entry.AbilityId, out AbilitySlot? skill)
                    || skill.LockMessage() is not null
                    || (_options.GateSkillsOnCooldown && skill.CooldownRemainingMs > 0)
                    || entry.Target.Resolve(view, enemySerial) is not { } resolved)
                {
                    continue;
                }

                // Gate runs only after every skill check has passed, so a rejected skill does not
                // use up its 100 ms window.
                if (!Gate(dispatched, key, nowMs))
                {
                    continue;
                }
                // Written only when the press is emitted; on a refused tick the key keeps its
                // earlier target.
                dispatchedTargets[key] = resolved;
                presses.Add(new SkillPress(entry.AbilityId));
                continue;
            }

            // Spell branch: at most ONE spell press (in-flight OR fresh begin) per tick. An
            // in-flight channel or a spell dispatch already this tick blocks the rest of the
            // walk outright (continue).
            if (channeling || spellPressedThisTick)
            {
                continue;
            }

            // The plan is consulted before the spell slot lookup; both must succeed for the entry
            // to continue.
            SpellCastPlan plan = SpellCastPlanner.Plan(view, entry.AbilityId);
            if (!plan.Allowed || !view.Spells.TryGetValue(entry.AbilityId, out AbilitySlot? spell))
            {
                continue;
            }
            if (_options.GateOnMana && view.CurrentMp < spell.ManaCost)
            {
                continue;
            }
            if (entry.Target.Resolve(view, enemySerial) is not { } target)
            {
                continue;
            }
            // An enemy-targeted cast carries the serial; any other target type sends 0.
            uint targetSerial = plan.TargetType == SpellTargetType.ChooseTarget ? target : 0u;

            // Zero cast lines means an instant use-spell; any positive count starts a channel
            // instead.
            if (plan.CastLines == 0)
            {
                // Instant cast: a bare use-spell, at least 0.3s after the previous spell press.
                if (nowMs - spellCast < CombatPacing.SpellCastGapMs || !Gate(dispatched, key, nowMs))
                {
                    continue;
                }
                dispatchedTargets[key] = target;
                presses.Add(new UseSpellPress(entry.AbilityId, targetSerial));
                spellCast = nowMs;
                spellPressedThisTick = true;
            }
            else
            {
                // Charged cast: a begin-chant now; its use-spell resolves once the channel's
                // budgeted cast-time (1s/line) has elapsed — see branch (a) above, which runs
                // on a LATER tick, not this one.
                if (!Gate(dispatched, key, nowMs))
                {
                    continue;
                }
                dispatchedTargets[key] = target;
                presses.Add(new BeginChantPress(entry.AbilityId, plan.CastLines, targetSerial));
                channel = new ChannelInFlight(
                    entry.AbilityId,
                    targetSerial,
                    nowMs + (plan.CastLines * 1000L));
                spellPressedThisTick = true;
            }
        }

        // Channel is null after a resolve with no new chant, or holds the channel begun this tick.
        return (new PolicyState(channel, dispatched, spellCast, dispatchedTargets), presses);
    }

    private static bool Gate(
        Dictionary<string, long> dispatched, string key, long nowMs)
    {
        // Suppression window is 100 ms per key. Example: last dispatch at 5000, a press at 5099 is
        // refused, one at 5100 passes and records 5100.
        if (dispatched.TryGetValue(key, out long last) && nowMs - last < 100)
        {
            return false;
        }
        // Recording happens inside the check, so a true result always means the key's time was
        // already advanced to nowMs; call Gate only once every other condition for the press has
        // passed.
        dispatched[key] = nowMs;
        return true;
    }

    private static string SkillKey(uint abilityId) => $"skill:{abilityId}";
    internal static string SpellKey(uint abilityId) => $"spell:{abilityId}";
}

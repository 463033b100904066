/*
 * Holds the records that CombatPolicy.Decide reads and returns: spell press intents, timing
 * options, the channel in flight and the per-key dispatch state. Decide copies that state and
 * returns a new one each tick.
 */
using System.Collections.Generic;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Decide sets the channel's deadline to now plus Lines × 1000 ms.
/// </summary>
public sealed record BeginChantPress(uint AbilityId, uint Lines, uint TargetSerial) : Press(TargetSerial);

public sealed record UseSpellPress(uint AbilityId, uint TargetSerial) : Press(TargetSerial);

/// <summary>
/// Timing-only policy options.
///
/// <para>Both gates are on by default.</para>
/// </summary>
public sealed record PolicyOptions(
    int TickMs = 100,
    bool GateSkillsOnCooldown = true,
    bool GateOnMana = true)
{
    public static readonly PolicyOptions Optimal = new(
        TickMs: 100,
        GateSkillsOnCooldown: true,
        GateOnMana: true);
}

public sealed record ChannelInFlight(uint AbilityId, uint TargetSerial, long EndsAtMs);

public sealed record PolicyState(
    ChannelInFlight? Channel,
    IReadOnlyDictionary<string, long> LastDispatchMs,
    long LastSpellCastMs,
    IReadOnlyDictionary<string, uint>? LastDispatchTarget = null)
{
    /// <summary>
    /// A null argument becomes an empty map, so Decide can copy it without a null check.
    /// </summary>
    public IReadOnlyDictionary<string, uint> LastDispatchTarget { get; init; } =
        LastDispatchTarget ?? new Dictionary<string, uint>();

    /// <summary>
    /// Half of long.MinValue leaves room for nowMs minus it without overflow, so the first instant
    /// spell passes the gap check.
    /// </summary>
    public static readonly PolicyState Initial = new(
        null,
        new Dictionary<string, long>(),
        long.MinValue / 2,
        new Dictionary<string, uint>());

    public PolicyState WithoutSpellPress(uint abilityId)
    {
        var k = CombatPolicy.SpellKey(abilityId);
        var copy = new Dictionary<string, long>(LastDispatchMs);
        var copyTarget = new Dictionary<string, uint>(LastDispatchTarget!);
        copy.Remove(k);
        copyTarget.Remove(k);
        // Removing the key lets Gate pass this spell at once. Channel is also cleared, which drops
        // any chant in flight.
        return new PolicyState(null, copy, LastSpellCastMs, copyTarget);
    }
}

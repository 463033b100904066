/*
 * An immutable summary of one character, holding its identity, level, appearance, stats, location
 * and life status, with a death state derived from two flags.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public sealed record RosterEntry
{
    /// <summary>
    /// Required members must be set in every object initializer, or the code does not compile.
    /// </summary>
    public required string Name { get; init; }
    public required string ClassName { get; init; }
    public required uint Level { get; init; }
    public required AislingDisplay Display { get; init; }
    public uint CurrentHp { get; init; }
    public uint MaxHp { get; init; }
    public uint CurrentMp { get; init; }
    public uint MaxMp { get; init; }
    public uint Str { get; init; }
    public uint Int { get; init; }
    public uint Wis { get; init; }
    public uint Con { get; init; }
    public uint Dex { get; init; }
    /// <summary>
    /// Defaults to an empty string rather than null when left unset, as Specialization does.
    /// </summary>
    public string MapName { get; init; } = string.Empty;
    public uint X { get; init; }
    public uint Y { get; init; }
    public string Specialization { get; init; } = string.Empty;
    public bool IsDead { get; init; }
    public bool IsSkulled { get; init; }
    /// <summary>
    /// Dead wins when IsDead and IsSkulled are both true, and Skulled applies only when IsDead is
    /// false.
    /// </summary>
    public RosterDeathState DeathState =>
        IsDead ? RosterDeathState.Dead : IsSkulled ? RosterDeathState.Skulled : RosterDeathState.Alive;
    public long CreatedAtUnix { get; init; }
    public long LastPlayedAtUnix { get; init; }
    public uint HairStyle { get; init; }
    public uint HairColor { get; init; }
}

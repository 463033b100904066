/*
 * Holds one party member's displayed stats and effects, and the group's level-sync state, as
 * JSON-serializable records with fixed property names. Enum properties travel as their names, and
 * each type's Clone builds a fresh instance with new collections, so a copy can be changed without
 * touching the source.
 */
using System.Collections.Generic;
using System.Linq;
using AlteTro.Networking.Protocol;
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>One group member as shown in the party panel; <see cref="Clone"/> copies the effect list deeply.</summary>
public sealed class GroupMemberSnapshot
{
    /// <summary>
    /// Members marked required must be set by every object initializer, Clone included.
    /// </summary>
    [JsonPropertyName("serial")] public required uint Serial { get; init; }
    [JsonPropertyName("name")] public required string Name { get; init; }
    /// <summary>
    /// Serialized as the enum member name, so renaming a member changes the JSON.
    /// </summary>
    [JsonPropertyName("class")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required CharacterClass Class { get; init; }
    [JsonPropertyName("specialization")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required Specialization Specialization { get; init; }
    [JsonPropertyName("level")] public required uint Level { get; init; }
    /// <summary>
    /// Not required, so it stays 0 when unset.
    /// </summary>
    [JsonPropertyName("baseLevel")] public uint BaseLevel { get; init; }
    [JsonPropertyName("currentHp")] public required uint CurrentHp { get; init; }
    [JsonPropertyName("maxHp")] public required uint MaxHp { get; init; }
    [JsonPropertyName("currentMp")] public required uint CurrentMp { get; init; }
    [JsonPropertyName("maxMp")] public required uint MaxMp { get; init; }
    [JsonPropertyName("barrier")] public uint Barrier { get; init; }
    [JsonPropertyName("isLeader")] public required bool IsLeader { get; init; }
    [JsonPropertyName("isSelf")] public required bool IsSelf { get; init; }
    [JsonPropertyName("isGhost")] public required bool IsGhost { get; init; }
    [JsonPropertyName("areaName")] public string AreaName { get; init; } = string.Empty;
    /// <summary>
    /// Starts as an empty list, so Clone's Select has a list to walk when nothing else assigns one.
    /// </summary>
    [JsonPropertyName("effects")] public List<GroupEffectSnapshot> Effects { get; init; } = new();

    /// <summary>
    /// Copies each property by hand, so a property added to the class but not listed here is reset
    /// to its default in every copy.
    /// </summary>
    public GroupMemberSnapshot Clone() => new()
    {
        Serial = Serial,
        Name = Name,
        Class = Class,
        Specialization = Specialization,
        Level = Level,
        BaseLevel = BaseLevel,
        CurrentHp = CurrentHp,
        MaxHp = MaxHp,
        CurrentMp = CurrentMp,
        MaxMp = MaxMp,
        Barrier = Barrier,
        IsLeader = IsLeader,
        IsSelf = IsSelf,
        IsGhost = IsGhost,
        AreaName = AreaName,
        Effects = Effects.Select(e => e.Clone()).ToList(),
    };
}

/// <summary>The client-side group level-sync state.</summary>
public sealed class GroupSyncSnapshot
{
    [JsonPropertyName("synced")] public bool Synced { get; init; }
    [JsonPropertyName("level")] public uint Level { get; init; }
    [JsonPropertyName("designeeSerial")] public uint DesigneeSerial { get; init; }
    [JsonPropertyName("desyncPending")] public bool DesyncPending { get; init; }

    /// <summary>
    /// All four fields are value types, so copying them already gives a full copy.
    /// </summary>
    public GroupSyncSnapshot Clone() => new()
    {
        Synced = Synced,
        Level = Level,
        DesigneeSerial = DesigneeSerial,
        DesyncPending = DesyncPending,
    };
}

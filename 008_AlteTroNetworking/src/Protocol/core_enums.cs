/*
 * Defines protobuf enums for abilities, characters, stats, currencies, curse tiers and defense
 * elements; each member's OriginalName attribute keeps its .proto name, which Google.Protobuf uses
 * for reflection and JSON text.
 */
#pragma warning disable CS0612, CS1591, CS3021, CS8981, IDE0079
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;

namespace AlteTro.Networking.Protocol;

#region Enums
/// <summary>
/// Proto3 fields read as zero when unset, so an absent ability kind reads as Unspecified.
/// </summary>
public enum AbilityKind {
  [pbr::OriginalName("ABILITY_KIND_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("ABILITY_KIND_SKILL")] Skill = 1,
  [pbr::OriginalName("ABILITY_KIND_SPELL")] Spell = 2,
}

public enum AbilityLock {
  [pbr::OriginalName("ABILITY_LOCK_NONE")] None = 0,
  [pbr::OriginalName("ABILITY_LOCK_LEVEL")] Level = 1,
  [pbr::OriginalName("ABILITY_LOCK_SPECIALIZATION")] Specialization = 2,
  [pbr::OriginalName("ABILITY_LOCK_SUPERSEDED")] Superseded = 3,
}

/// <summary>
/// Here zero is Premaster, not a placeholder, so a message that omits the stage cannot be told
/// apart from one that sends Premaster.
/// </summary>
public enum AbilityStage {
  [pbr::OriginalName("ABILITY_STAGE_PREMASTER")] Premaster = 0,
  [pbr::OriginalName("ABILITY_STAGE_MASTER")] Master = 1,
  [pbr::OriginalName("ABILITY_STAGE_GRAND_MASTER")] GrandMaster = 2,
}

public enum CharacterClass {
  [pbr::OriginalName("CHARACTER_CLASS_UNSPECIFIED")] Unspecified = 0,
  /// <summary>
  /// CharacterClass names lack the type prefix, so their JSON text forms are bare words like
  /// WARRIOR, unlike the prefixed names of the other enums in this file.
  /// </summary>
  [pbr::OriginalName("PEASANT")] Peasant = 1,
  [pbr::OriginalName("WARRIOR")] Warrior = 2,
  [pbr::OriginalName("ROGUE")] Rogue = 3,
  [pbr::OriginalName("WIZARD")] Wizard = 4,
  [pbr::OriginalName("PRIEST")] Priest = 5,
  [pbr::OriginalName("MONK")] Monk = 6,
}

public enum CoreStat {
  [pbr::OriginalName("CORE_STAT_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("CORE_STAT_STR")] Str = 1,
  [pbr::OriginalName("CORE_STAT_DEX")] Dex = 2,
  [pbr::OriginalName("CORE_STAT_INT")] Int = 3,
  [pbr::OriginalName("CORE_STAT_WIS")] Wis = 4,
  [pbr::OriginalName("CORE_STAT_CON")] Con = 5,
}

/// <summary>
/// Each value is a distinct number on the wire; a new currency needs a new number, not a reuse of
/// an existing one.
/// </summary>
public enum CurrencyType {
  [pbr::OriginalName("CURRENCY_TYPE_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("CURRENCY_TYPE_GOLD")] Gold = 1,
  [pbr::OriginalName("CURRENCY_TYPE_EARTH_RAID_POINTS")] EarthRaidPoints = 2,
  [pbr::OriginalName("CURRENCY_TYPE_WIND_RAID_POINTS")] WindRaidPoints = 3,
  [pbr::OriginalName("CURRENCY_TYPE_FIRE_RAID_POINTS")] FireRaidPoints = 4,
  [pbr::OriginalName("CURRENCY_TYPE_WATER_RAID_POINTS")] WaterRaidPoints = 5,
  [pbr::OriginalName("CURRENCY_TYPE_SPIRIT_RAID_POINTS")] SpiritRaidPoints = 6,
  [pbr::OriginalName("CURRENCY_TYPE_GAME_POINTS")] GamePoints = 7,
  [pbr::OriginalName("CURRENCY_TYPE_LAZULITE")] Lazulite = 8,
}

/// <summary>
/// Unset reads as Unspecified, which is not one of the five tiers.
/// </summary>
public enum CurseTier {
  [pbr::OriginalName("CURSE_TIER_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("CURSE_TIER_BEAG")] Beag = 1,
  [pbr::OriginalName("CURSE_TIER_NORMAL")] Normal = 2,
  [pbr::OriginalName("CURSE_TIER_MOR")] Mor = 3,
  [pbr::OriginalName("CURSE_TIER_ARD")] Ard = 4,
  [pbr::OriginalName("CURSE_TIER_DANAAN")] Danaan = 5,
}

public enum DefenseElement {
  /// <summary>
  /// None is the zero default, so an unset element reads as None rather than Neutral, which is a
  /// separate value.
  /// </summary>
  [pbr::OriginalName("DEFENSE_ELEMENT_NONE")] None = 0,
  [pbr::OriginalName("DEFENSE_ELEMENT_FIRE")] Fire = 1,
  [pbr::OriginalName("DEFENSE_ELEMENT_WATER")] Water = 2,
  [pbr::OriginalName("DEFENSE_ELEMENT_WIND")] Wind = 3,
  [pbr::OriginalName("DEFENSE_ELEMENT_EARTH")] Earth = 4,
  [pbr::OriginalName("DEFENSE_ELEMENT_LIGHT")] Light = 5,
  [pbr::OriginalName("DEFENSE_ELEMENT_DARK")] Dark = 6,
  [pbr::OriginalName("DEFENSE_ELEMENT_RANDOM")] Random = 7,
  [pbr::OriginalName("DEFENSE_ELEMENT_NEUTRAL")] Neutral = 8,
  [pbr::OriginalName("DEFENSE_ELEMENT_PURE")] Pure = 9,
}

#endregion

#endregion Designer generated code

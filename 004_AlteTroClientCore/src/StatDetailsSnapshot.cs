/*
 * Holds a base and a full value for each character stat, using integers for the attributes, armor
 * class, damage, hit, regen and pools, and floats for haste, mitigation and dodge. Each property
 * has a fixed camelCase JSON name, so the serialized field names stay the same if a C# property is
 * renamed.
 */
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>Decoded <c>StatDetails</c> full/base stats for UI and dev status JSON.</summary>
public sealed class StatDetailsSnapshot
{
    /// <summary>
    /// Properties come in base/full pairs, one pair per stat. Adding a stat means adding both
    /// members with matching JSON names, so JSON readers see the same pairing.
    /// </summary>
    [JsonPropertyName("baseStr")] public int BaseStr { get; set; }
    [JsonPropertyName("fullStr")] public int FullStr { get; set; }
    [JsonPropertyName("baseInt")] public int BaseInt { get; set; }
    [JsonPropertyName("fullInt")] public int FullInt { get; set; }
    [JsonPropertyName("baseWis")] public int BaseWis { get; set; }
    [JsonPropertyName("fullWis")] public int FullWis { get; set; }
    [JsonPropertyName("baseCon")] public int BaseCon { get; set; }
    [JsonPropertyName("fullCon")] public int FullCon { get; set; }
    [JsonPropertyName("baseDex")] public int BaseDex { get; set; }
    [JsonPropertyName("fullDex")] public int FullDex { get; set; }
    [JsonPropertyName("baseArmorClass")] public int BaseArmorClass { get; set; }
    [JsonPropertyName("fullArmorClass")] public int FullArmorClass { get; set; }
    [JsonPropertyName("baseMagicResist")] public int BaseMagicResist { get; set; }
    [JsonPropertyName("fullMagicResist")] public int FullMagicResist { get; set; }
    [JsonPropertyName("baseDmg")] public int BaseDmg { get; set; }
    [JsonPropertyName("fullDmg")] public int FullDmg { get; set; }
    [JsonPropertyName("baseHit")] public int BaseHit { get; set; }
    [JsonPropertyName("fullHit")] public int FullHit { get; set; }
    [JsonPropertyName("baseRegen")] public int BaseRegen { get; set; }
    [JsonPropertyName("fullRegen")] public int FullRegen { get; set; }
    /// <summary>
    /// Haste, physical and magic mitigation, and dodge are the only float pairs. They can carry
    /// fractional values that the integer stats above cannot.
    /// </summary>
    [JsonPropertyName("baseHaste")] public float BaseHaste { get; set; }
    [JsonPropertyName("fullHaste")] public float FullHaste { get; set; }
    [JsonPropertyName("basePhysMitigation")] public float BasePhysMitigation { get; set; }
    [JsonPropertyName("fullPhysMitigation")] public float FullPhysMitigation { get; set; }
    [JsonPropertyName("baseMagicMitigation")] public float BaseMagicMitigation { get; set; }
    [JsonPropertyName("fullMagicMitigation")] public float FullMagicMitigation { get; set; }
    [JsonPropertyName("baseDodge")] public float BaseDodge { get; set; }
    [JsonPropertyName("fullDodge")] public float FullDodge { get; set; }
    [JsonPropertyName("baseMaxHp")] public int BaseMaxHp { get; set; }
    [JsonPropertyName("fullMaxHp")] public int FullMaxHp { get; set; }
    [JsonPropertyName("baseMaxMp")] public int BaseMaxMp { get; set; }
    [JsonPropertyName("fullMaxMp")] public int FullMaxMp { get; set; }

    /// <summary>
    /// A shallow copy is a full copy here, because every property is an int or a float. Changing
    /// the clone never affects the original.
    /// </summary>
    public StatDetailsSnapshot Clone() => (StatDetailsSnapshot)MemberwiseClone();
}

using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>
/// Server-authored character statistics exchanged as JSON. The wire keys come from the attributes,
/// not the property names, and values are stored as received.
/// </summary>
public sealed class AttributesSnapshot
{
    [JsonPropertyName("level")]
    public uint Level { get; set; }

    [JsonPropertyName("currentHp")]
    public uint CurrentHp { get; set; }

    /// <summary>
    /// Nothing here clamps CurrentHp to MaxHp or CurrentMp to MaxMp.
    /// </summary>
    [JsonPropertyName("maxHp")]
    public uint MaxHp { get; set; }

    [JsonPropertyName("currentMp")]
    public uint CurrentMp { get; set; }

    [JsonPropertyName("maxMp")]
    public uint MaxMp { get; set; }

    /// <summary>
    /// Current barrier. Sent separately from CurrentHp/MaxHp.
    /// </summary>
    [JsonPropertyName("currentBarrier")]
    public uint Barrier { get; set; }

    [JsonPropertyName("str")]
    public uint Str { get; set; }

    [JsonPropertyName("dex")]
    public uint Dex { get; set; }

    [JsonPropertyName("con")]
    public uint Con { get; set; }

    [JsonPropertyName("wis")]
    public uint Wis { get; set; }

    /// <summary>
    /// The wire key is "int". Renaming the property leaves the JSON unchanged.
    /// </summary>
    [JsonPropertyName("int")]
    public uint Intelligence { get; set; }

    [JsonPropertyName("unspentStatPoints")]
    public uint UnspentStatPoints { get; set; }

    /// <summary>
    /// Signed, unlike the other stats, so armor class can be negative.
    /// </summary>
    [JsonPropertyName("armorClass")]
    public int ArmorClass { get; set; }

    [JsonPropertyName("damage")]
    public uint Damage { get; set; }

    [JsonPropertyName("hit")]
    public uint Hit { get; set; }

    /// <summary>Magic resistance percentage.</summary>
    [JsonPropertyName("magicResistance")]
    public uint MagicResistance { get; set; }

    /// <summary>Offense element.</summary>
    [JsonPropertyName("offenseElement")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Element OffenseElement { get; set; }

    /// <summary>
    /// Written as the enum member name, not its number, so renaming a member changes the wire text.
    /// </summary>
    [JsonPropertyName("defenseElement")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Element DefenseElement { get; set; }

    /// <summary>
    /// Inventory weight as authored by the server.
    /// </summary>
    [JsonPropertyName("currentWeight")]
    public uint CurrentWeight { get; set; }

    [JsonPropertyName("maxWeight")]
    public uint MaxWeight { get; set; }

    /// <summary>
    /// Gold is 32-bit, with a maximum of 4,294,967,295. Only BankedGold and the experience totals
    /// are 64-bit.
    /// </summary>
    [JsonPropertyName("gold")]
    public uint Gold { get; set; }

    [JsonPropertyName("gamePoints")]
    public uint GamePoints { get; set; }

    /// <summary>
    /// Banked gold, stored wide so a large combined-bank total is not truncated.
    /// </summary>
    [JsonPropertyName("bankedGold")]
    public ulong BankedGold { get; set; }

    [JsonPropertyName("lazulite")]
    public uint Lazulite { get; set; }

    /// <summary>Raid tokens; the server is authoritative on every transaction.</summary>
    [JsonPropertyName("raidTokens")]
    public RaidTokensSnapshot? RaidTokens { get; set; }

    [JsonPropertyName("totalExp")]
    public ulong TotalExp { get; set; }

    /// <summary>Per-stat details for the personal information panels.</summary>
    [JsonPropertyName("statDetails")]
    public StatDetailsSnapshot? StatDetails { get; set; }

    /// <summary>Specialization resource values from the latest server
    /// snapshot; null until the server has published one.</summary>
    [JsonPropertyName("specializationResource")]
    public SpecializationResourceSnapshot? SpecializationResource { get; set; }

    /// <summary>
    /// Remaining experience until the next level. Computed by the server; the
    /// client only displays it.
    /// </summary>
    [JsonPropertyName("toNextLevel")]
    public ulong ToNextLevel { get; set; }

    /// <summary>
    /// Server-authoritative monster experience gained since login — not a
    /// client counter.
    /// </summary>
    [JsonPropertyName("sessionMonsterExp")]
    public ulong SessionMonsterExp { get; set; }

    /// <summary>
    /// Unread mail flag, server-authored. The server revalidates every request.
    /// </summary>
    [JsonPropertyName("hasUnreadMail")]
    public bool HasUnreadMail { get; set; }

    /// <summary>
    /// Admin account flag from the character stats.
    /// </summary>
    [JsonPropertyName("isAdmin")]
    public bool IsAdmin { get; set; }

    /// <summary>Shallow copy for safe snapshot isolation across threads.</summary>
    public AttributesSnapshot Clone()
    {
        // Value fields and strings are copied. RaidTokens and SpecializationResource still
        // reference the same objects as the original.
        AttributesSnapshot copy = (AttributesSnapshot)MemberwiseClone();

        // Clone the nested StatDetails too so a consumer mutating
        // snapshot.StatDetails can't write through into the original.
        copy.StatDetails = StatDetails?.Clone();
        // A null StatDetails stays null in the copy.
        return copy;
    }
}

using System.Text.Json.Serialization;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// One entry in the active ability hotbar. The UI binds by the stable
/// <see cref="AbilityId"/> rather than by list index, so a reordered or
/// filtered list cannot assign a click to the wrong spell.
/// </summary>
public sealed class AbilitySlot
{
    /// <summary>
    /// abilityId, name and sprite are required members, so deserialization throws if any of them is
    /// missing from the JSON.
    /// </summary>
    [JsonPropertyName("abilityId")]
    public required uint AbilityId { get; init; }

    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [JsonPropertyName("sprite")]
    public required uint Sprite { get; init; }

    [JsonPropertyName("cooldownMs")]
    public uint CooldownMs { get; init; }

    /// <summary>
    /// Server-authoritative remaining cooldown in milliseconds.
    /// </summary>
    [JsonPropertyName("cooldownRemainingMs")]
    public uint CooldownRemainingMs { get; set; }

    [JsonPropertyName("castLines")]
    public uint CastLines { get; init; }

    [JsonPropertyName("description")]
    public string Description { get; init; } = string.Empty;

    /// <summary>
    /// Mana drained when the ability resolves. 0 for free slots.
    /// </summary>
    [JsonPropertyName("manaCost")]
    public uint ManaCost { get; init; }

    [JsonPropertyName("targetType")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SpellTargetType TargetType { get; init; } = SpellTargetType.NoTarget;

    [JsonPropertyName("promptKind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SpellPromptKind PromptKind { get; init; }

    /// <summary>
    /// Server-authored lock state for the hotbar row. A locked ability stays
    /// displayed but is not usable. The stable <see cref="AbilityId"/> never changes.
    /// </summary>
    [JsonPropertyName("lock")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AbilityLock Lock { get; init; }

    /// <summary>
    /// An empty string, which is also the default when the key is absent, means the slot is not
    /// standing in for anything.
    /// </summary>
    [JsonPropertyName("standInFor")]
    public string StandInFor { get; init; } = string.Empty;

    public const string StandInRowLabel = "Standing in for";

    [JsonPropertyName("requiredLevel")]
    public uint RequiredLevel { get; init; }

    /// <summary>
    /// Computed from StandInFor and kept out of JSON, so it cannot disagree with the wire value.
    /// </summary>
    [JsonIgnore]
    public bool StandingIn => StandInFor.Length > 0;

    /// <summary>
    /// Derived from Lock only. Every non-None lock value counts as locked, including values not
    /// listed in the switches below.
    /// </summary>
    [JsonIgnore]
    public bool Locked => Lock != AbilityLock.None;

    /// <summary>
    /// Returns null exactly when Locked is false. Lock values not listed fall to the generic text,
    /// so the method always returns a message while the slot is locked.
    /// </summary>
    public string? LockMessage() => Lock switch
    {
        AbilityLock.None => null,
        AbilityLock.Level => $"{Name} requires level {RequiredLevel}.",
        AbilityLock.Specialization => $"{Name} belongs to a specialization you no longer follow.",
        AbilityLock.Superseded => $"{Name} is covered by another ability while your group is synced.",
        _ => $"{Name} can't be used right now.",
    };

    /// <summary>
    /// Short label for the hotbar row. It follows the same null rule and fallback as LockMessage.
    /// </summary>
    public string? LockLabel() => Lock switch
    {
        AbilityLock.None => null,
        AbilityLock.Level => $"needs level {RequiredLevel}",
        AbilityLock.Specialization => "another specialization",
        AbilityLock.Superseded => "covered while synced",
        _ => "unavailable",
    };

    /// <summary>
    /// Client-computed cooldown deadline in milliseconds. Not a wire field —
    /// <c>JsonIgnore</c> keeps it out of the snapshot serialization.
    /// </summary>
    [JsonIgnore]
    public ulong CooldownExpiresAtMs { get; set; }

    /// <summary>Shallow copy for safe snapshot isolation.</summary>
    public AbilitySlot Clone() => (AbilitySlot)MemberwiseClone();
}

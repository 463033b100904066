/*
 * Describes one group member's effect with camelCase JSON names. Clone is fully independent, since
 * all members are values or strings.
 */
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>One buff or debuff on a group member; ExpiresAtMs is in client clock time.</summary>
public sealed class GroupEffectSnapshot
{
    [JsonPropertyName("iconId")] public uint IconId { get; init; }
    [JsonPropertyName("name")] public string Name { get; init; } = string.Empty;
    [JsonPropertyName("isDebuff")] public bool IsDebuff { get; init; }
    [JsonPropertyName("isSkulled")] public bool IsSkulled { get; init; }
    [JsonPropertyName("durationSecs")] public uint DurationSecs { get; init; }
    [JsonPropertyName("expiresAtMs")] public ulong ExpiresAtMs { get; init; }
    /// <summary>
    /// The only member with a public setter, so a snapshot or its clone can have its remaining time
    /// updated in place.
    /// </summary>
    [JsonPropertyName("remainingMs")] public uint RemainingMs { get; set; }

    public GroupEffectSnapshot Clone() => (GroupEffectSnapshot)MemberwiseClone();
}

/*
 * Describes one status indicator as a required id, label and kind plus optional numbers and text.
 * The kind is written as an enum name, and each null optional field is left out of the JSON
 * entirely.
 */
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>
/// Duration-bar snapshot: stunned, bleeding, conviction/limp, paralyzed, and the
/// AC-breaking modifiers.
/// </summary>
public sealed class StatusIndicatorSnapshot
{
    [JsonPropertyName("id")] public required string Id { get; init; }
    [JsonPropertyName("label")] public required string Label { get; init; }

    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required StatusIndicatorKind Kind { get; init; }

    /// <summary>Deadline on the local monotonic clock (not serialized).</summary>
    [JsonIgnore]
    public ulong? ExpiresAtMs { get; init; }

    /// <summary>
    /// This is the only settable optional member, so a cloned snapshot can get a fresh remaining
    /// time without rebuilding the rest.
    /// </summary>
    [JsonPropertyName("remainingMs")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? RemainingMs { get; set; }

    [JsonPropertyName("value")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? Value { get; init; }

    [JsonPropertyName("current")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? Current { get; init; }

    [JsonPropertyName("max")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? Max { get; init; }

    [JsonPropertyName("text")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Text { get; init; }

    /// <summary>
    /// A shallow copy is independent here, because the members are immutable strings, an enum and
    /// nullable numbers.
    /// </summary>
    public StatusIndicatorSnapshot Clone() => (StatusIndicatorSnapshot)MemberwiseClone();
}

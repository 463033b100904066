/*
 * Snapshot types for specialization resources and status effects, written to JSON under explicit
 * property names, with derived and absolute-time values left out.
 */
namespace AlteTro.Client.Core;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using AlteTro.Networking.Protocol;

public readonly record struct SpecializationResourceSnapshot(
    SpecializationResourceKind Kind,
    uint Value,
    uint Max)
{
    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SpecializationResourceKind Kind { get; init; } = Kind;

    [JsonPropertyName("value")]
    public uint Value { get; init; } = Value;

    [JsonPropertyName("max")]
    public uint Max { get; init; } = Max;

    /// <summary>
    /// Clamps Value to Max, e.g. Value 7 with Max 5 gives 5.
    /// </summary>
    [JsonIgnore]
    public uint LitCount => Math.Min(Value, Max);

    /// <summary>
    /// A zero Max never counts as full, even when Value is nonzero.
    /// </summary>
    [JsonIgnore]
    public bool AtMax => Max > 0 && Value >= Max;
}

public sealed class StatusEffectSlot
{
    [JsonPropertyName("iconId")]
    public required uint IconId { get; init; }

    [JsonPropertyName("name")]
    public string Name { get; set; } = string.Empty;

    [JsonPropertyName("color")]
    public required uint Color { get; set; }

    [JsonPropertyName("durationSecs")]
    public uint DurationSecs { get; set;  }

    /// <summary>
    /// Not serialized; only RemainingMs reaches JSON.
    /// </summary>
    [JsonIgnore]
    public ulong ExpiresAtMs { get; set; }

    [JsonPropertyName("remainingMs")]
    public uint RemainingMs { get; set; }

    [JsonPropertyName("locksMovement")]
    public bool LocksMovement { get; set; }

    /// <summary>
    /// Shallow copy, but every member is a value type or an immutable string, so edits to the copy
    /// don't affect the original.
    /// </summary>
    public StatusEffectSlot Clone() => (StatusEffectSlot)MemberwiseClone();
}

/*
 * Describes one worn slot with camelCase JSON names. Every member is a value or an immutable
 * string, so the memberwise Clone gives a fully independent copy.
 */
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>One worn equipment slot.</summary>
public sealed class EquipmentSlot
{
    [JsonPropertyName("slot")] public uint Slot { get; init; }
    [JsonPropertyName("name")] public string Name { get; init; } = string.Empty;
    [JsonPropertyName("sprite")] public uint Sprite { get; init; }
    [JsonPropertyName("color")] public uint Color { get; init; }
    [JsonPropertyName("standInFor")] public string StandInFor { get; init; } = string.Empty;
    [JsonPropertyName("inert")] public bool Inert { get; init; }

    public EquipmentSlot Clone() => (EquipmentSlot)MemberwiseClone();
}

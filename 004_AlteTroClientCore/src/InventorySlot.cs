using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>One occupied inventory or equipment slot.</summary>
public sealed class InventorySlot
{
    [JsonPropertyName("slot")] public required uint Slot { get; init; }
    [JsonPropertyName("name")] public required string Name { get; init; }
    [JsonPropertyName("count")] public required uint Count { get; init; }
    [JsonPropertyName("sprite")] public required uint Sprite { get; init; }
    [JsonPropertyName("value")] public uint Value { get; init; }
    [JsonPropertyName("stackable")] public bool Stackable { get; init; }
    [JsonPropertyName("currentDurability")] public uint CurrentDurability { get; init; }
    [JsonPropertyName("maxDurability")] public uint MaxDurability { get; init; }
    [JsonPropertyName("description")] public string Description { get; init; } = string.Empty;
    /// <summary>The client color index of the item.</summary>
    [JsonPropertyName("color")] public uint Color { get; init; }
    /// <summary>Optional panel reference attached to the slot; null when there is none.</summary>
    [JsonPropertyName("reference")] public PanelRefSnapshot? Reference { get; set; }

    public InventorySlot Clone()
    {
        // The shallow copy covers the immutable strings and value fields; only Reference is
        // mutable and shared, so it alone is cloned again.
        var clone = (InventorySlot)MemberwiseClone();
        clone.Reference = Reference?.Clone();
        return clone;
    }
}

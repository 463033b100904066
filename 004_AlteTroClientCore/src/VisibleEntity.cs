/*
 * Snapshot of one entity on screen, holding its position, facing, health, sprite, look and
 * overlays. Facing, curse tier and defense element are written as enum names. The animation, emote
 * and ordering fields are left out of JSON.
 */
using System.Text.Json.Serialization;
using AlteTro.Networking.Protocol;
using AlteTro.Client.Core.Assets;

namespace AlteTro.Client.Core;

/// <summary>Visible-entity presentation snapshot.</summary>
public sealed class VisibleEntity
{
    [JsonPropertyName("serial")] public required uint Serial { get; init; }
    [JsonPropertyName("name")] public required string Name { get; set; }
    [JsonPropertyName("x")] public int X { get; set; }
    [JsonPropertyName("y")] public int Y { get; set; }
    [JsonPropertyName("facing")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public Direction Facing { get; set; }
    [JsonPropertyName("currentHp")] public uint CurrentHp { get; set; }
    [JsonPropertyName("maxHp")] public uint MaxHp { get; set; }
    [JsonPropertyName("type")] public EntityType Type { get; set; }
    [JsonPropertyName("spriteId")] public uint SpriteId { get; set; }
    /// <summary>
    /// Unlike its neighbours, this property has no fixed JSON name attribute.
    /// </summary>
    public uint ItemColor { get; set; }
    [JsonPropertyName("aisling")] public AislingDisplay? AislingDisplay { get; set; }
    [JsonIgnore] public BodyAnimationOverlay? ActiveBodyAnimation { get; set; }
    [JsonIgnore] public EmoteOverlay? ActiveEmote { get; set; }
    [JsonPropertyName("curseOverlayTier")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public CurseTier? CurseOverlayTier { get; set; }
    [JsonPropertyName("defenseElementOverlay")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DefenseElement? DefenseElementOverlay { get; set; }
    /// <summary>
    /// Not serialized, so the order value exists only in memory.
    /// </summary>
    [JsonIgnore] public long AppearanceOrder { get; set; }

    /// <summary>
    /// The three reference-type members are cloned separately, so the copy does not share mutable
    /// overlay or appearance objects with the original. The string and value-type members come
    /// across correctly through the shallow copy.
    /// </summary>
    public VisibleEntity Clone()
    {
        var clone = (VisibleEntity)MemberwiseClone();
        clone.AislingDisplay = AislingDisplay?.Clone();
        clone.ActiveBodyAnimation = ActiveBodyAnimation?.Clone();
        clone.ActiveEmote = ActiveEmote?.Clone();
        return clone;
    }
}

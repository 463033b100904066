using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>What a panel cell refers to: a skill, spell, item, equipment piece or emote.</summary>
public sealed class PanelRefSnapshot
{
    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public HudRefKind Kind { get; init; }
    [JsonPropertyName("id")] public uint Id { get; init; }
    [JsonPropertyName("name")] public string Name { get; set; } = string.Empty;
    [JsonPropertyName("sprite")] public uint Sprite { get; set; }

    public bool Matches(HudRefKind kind, uint id) => Kind == kind && Id == id;

    public PanelRefSnapshot Clone() => (PanelRefSnapshot)MemberwiseClone();
}

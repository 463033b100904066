using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>Incoming chat line; Channel is a channel name.</summary>
public sealed class ChatMessage
{
    /// <summary>
    /// All four members are required when reading. Shout and ToCharacter are left out when writing
    /// at their defaults, false and empty, so a missing key reads back as a whisper and as inbound.
    /// </summary>
    [JsonPropertyName("fromSerial")]
    public required uint FromSerial { get; init; }

    [JsonPropertyName("fromCharacter")]
    public required string FromCharacter { get; init; }

    [JsonPropertyName("channel")]
    public required string Channel { get; init; }

    [JsonPropertyName("text")]
    public required string Text { get; init; }

    /// <summary>True = shout, false = the default whisper.</summary>
    [JsonPropertyName("shout")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public bool Shout { get; init; }

    /// <summary>The original whisper's target for an echoed line; empty = inbound.</summary>
    [JsonPropertyName("toCharacter")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string ToCharacter { get; init; } = "";
}

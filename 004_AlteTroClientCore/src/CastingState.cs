using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>
/// Server cast-indicator state: whether the player is casting and how many
/// lines remain.
/// </summary>
public sealed class CastingState
{
    /// <summary>
    /// Both members are required, so a message missing either key fails to deserialize instead of
    /// defaulting to not casting.
    /// </summary>
    [JsonPropertyName("isCasting")]
    public required bool IsCasting { get; init; }

    [JsonPropertyName("linesRemaining")]
    public required uint LinesRemaining { get; init; }

    /// <summary>Shallow copy for safe snapshot isolation.</summary>
    public CastingState Clone() => (CastingState)MemberwiseClone();
}

/*
 * Three boolean game settings with camelCase JSON names. All default to false, and Clone is a full
 * copy because every field is a value.
 */
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

public sealed class GameSettingsSnapshot
{
    [JsonPropertyName("hideHelmet")] public bool HideHelmet { get; init; }
    [JsonPropertyName("listenToWhispers")] public bool ListenToWhispers { get; init; }
    [JsonPropertyName("listenToGroup")] public bool ListenToGroup { get; init; }

    public GameSettingsSnapshot Clone() => (GameSettingsSnapshot)MemberwiseClone();
}

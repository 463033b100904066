using System.Text.Json;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// Shared-protocol type names for wire-log entries: the payload case name rendered in
/// lowercase snake_case, or <c>unknown</c> when no payload is set.
/// </summary>
public static class WireTypeNames
{
    /// <summary>
    /// Snake-case conversion turns a case name such as CreateCharacter into create_character.
    /// </summary>
    private static readonly JsonNamingPolicy Policy = JsonNamingPolicy.SnakeCaseLower;

    public static string Of(ClientMessage.PayloadOneofCase payloadCase)
        => payloadCase == ClientMessage.PayloadOneofCase.None ? "unknown" : Policy.ConvertName(payloadCase.ToString());
}

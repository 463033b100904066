using System.Text.Json;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>Server-event twin of <see cref="WireTypeNames"/>: the payload case in snake_case, or <c>unknown</c>.</summary>
public static class EventTypeNames
{
    public static string Of(ServerEvent.PayloadOneofCase payloadCase)
        => payloadCase == ServerEvent.PayloadOneofCase.None ? "unknown" : JsonNamingPolicy.SnakeCaseLower.ConvertName(payloadCase.ToString());
}

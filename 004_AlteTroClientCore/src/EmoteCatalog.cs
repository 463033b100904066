using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>Emote names by id, taken from the wire BodyAnimationType emotes (Smile..Confused).</summary>
public static class EmoteCatalog
{
    public static readonly IReadOnlyList<EmoteEntry> All = Enum.GetValues<BodyAnimationType>()
        .Where(a => a >= BodyAnimationType.Smile && a <= BodyAnimationType.Confused)
        .Select(a => new EmoteEntry((uint)a, a.ToString()))
        .ToList();

    public static string NameOf(uint emoteId) => All.FirstOrDefault(e => e.Ordinal == emoteId)?.Name ?? string.Empty;
}

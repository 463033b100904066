/*
 * Init-only holders for dialogue participants and transcript lines. Their strings default to empty
 * rather than null.
 */
namespace AlteTro.Client.Core;

public sealed class DialogueParticipantSnapshot
{
    public uint PlayerId { get; init; }
    public string Name { get; init; } = string.Empty;
    public string Role { get; init; } = string.Empty;
}

public sealed class TranscriptLineSnapshot
{
    public string Speaker { get; init; } = string.Empty;
    public string Line { get; init; } = string.Empty;
    public bool FromPlayer { get; init; }
    public bool Answer { get; init; }
}

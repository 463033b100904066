namespace AlteTro.Client.Core;

/// <summary>A pending invitation to join another player's dialogue.</summary>
public sealed class DialogueInviteSnapshot
{
    public ulong InviteId { get; init; }
    public string FromPlayer { get; init; } = string.Empty;
    public string Subject { get; init; } = string.Empty;
    public uint ExpiresInMs { get; init; }
}

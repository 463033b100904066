namespace AlteTro.Client.Core.Chat;

/// <summary>Where a typed chat line goes.</summary>
public enum ChatScope
{
    Public,
    Whisper,
    Group,
    Guild,
    Team,
}

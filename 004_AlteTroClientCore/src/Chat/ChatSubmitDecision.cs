namespace AlteTro.Client.Core.Chat;

/// <summary>
/// Classification result for a submitted chat input line.
/// </summary>
public enum ChatSubmitKind
{
    /// <summary>
    /// First member has value zero, so a default ChatSubmitDecision carries Ignore, with Target and
    /// Text null.
    /// </summary>
    Ignore,

    SendNormal,

    SendWhisper,

    SwitchScope,

    SetStatus,

    SetSeek,

    SetLook,

    BoundingBox,

    Exit,

    ConfirmTarget,

    SendPublic,

    SendShout,

    SendGroup,

    SendGuild,

    SendTeam,
}

/// <summary>
/// Decision produced when a submitted chat input line is classified.
/// </summary>
/// <param name="Kind">Classification (<see cref="ChatSubmitKind"/>).</param>
/// <param name="Target">Target associated with the decision.</param>
/// <param name="Text">Text associated with the decision.</param>
public readonly record struct ChatSubmitDecision(ChatSubmitKind Kind, string Target, string Text);

using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// One-shot community-lists request over a <see cref="Session"/>. Takes no argument.
/// </summary>
public static class RequestCommunityListsAction
{
    /// <summary>
    /// Requests the latest community lists snapshot.
    /// </summary>
    /// <param name="session">The session to send on.</param>
    /// <param name="ct">Cooperative cancellation.</param>
    /// <returns>The reply mapped by <see cref="CommunityListMapper"/>.</returns>
    public static Task<CommunityListsActionResult> RunAsync(Session session, CancellationToken ct)
        => VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestCommunityLists = new RequestCommunityLists() },
            "request_community_lists",
            evt => CommunityListMapper.Map(session, evt),
            ct);
}

/// <summary>
/// One-shot "add a character to one of my community lists" request over a
/// <see cref="Session"/>. The list argument is the caller's own choice of which list to add to.
/// </summary>
public static class AddToCommunityListAction
{
    /// <summary>
    /// Asks by character name to add the character to <paramref name="list"/>.
    /// </summary>
    /// <param name="session">The session to send on.</param>
    /// <param name="list">Which list to add to.</param>
    /// <param name="targetCharacter">The character name to add.</param>
    /// <param name="ct">Cooperative cancellation.</param>
    /// <returns>The reply mapped by <see cref="CommunityListMapper"/>.</returns>
    public static Task<CommunityListsActionResult> RunAsync(
        Session session, CommunityList list, string targetCharacter, CancellationToken ct)
        => VerbRunner.RunAsync(
            session,
            new ClientMessage
            {
                AddToCommunityList = new AddToCommunityList { List = list, TargetCharacter = targetCharacter },
            },
            "add_to_community_list",
            evt => CommunityListMapper.Map(session, evt),
            ct);
}

/// <summary>
/// One-shot "remove a character (by serial) from one of my community lists" request over a
/// <see cref="Session"/>. The list argument is the caller's own choice of which list to
/// remove from.
/// </summary>
public static class RemoveFromCommunityListAction
{
    /// <summary>
    /// Removes the entry with <paramref name="targetSerial"/> from <paramref name="list"/>.
    /// Unlike <see cref="AddToCommunityListAction"/>, this takes a serial rather than a name.
    /// </summary>
    /// <param name="session">The session to send on.</param>
    /// <param name="list">Which list to remove from.</param>
    /// <param name="targetSerial">The entry's own serial.</param>
    /// <param name="ct">Cooperative cancellation.</param>
    /// <returns>The reply mapped by <see cref="CommunityListMapper"/>.</returns>
    public static Task<CommunityListsActionResult> RunAsync(
        Session session, CommunityList list, uint targetSerial, CancellationToken ct)
        => VerbRunner.RunAsync(
            session,
            new ClientMessage
            {
                RemoveFromCommunityList = new RemoveFromCommunityList { List = list, TargetSerial = targetSerial },
            },
            "remove_from_community_list",
            evt => CommunityListMapper.Map(session, evt),
            ct);
}

/// <summary>
/// One-shot "set my community list mode to account-level or character-level" request over
/// a <see cref="Session"/>. The list argument is the caller's own choice of which list's
/// mode to set.
/// </summary>
public static class SetCommunityListModeAction
{
    /// <summary>
    /// Sets the mode of <paramref name="list"/>.
    /// </summary>
    /// <param name="session">The session to send on.</param>
    /// <param name="list">Which list's mode to set.</param>
    /// <param name="accountLevel">Whether to make the store account-level (shared across the
    /// account's other characters) or character-level (this character only).</param>
    /// <param name="ct">Cooperative cancellation.</param>
    /// <returns>The reply mapped by <see cref="CommunityListMapper"/>.</returns>
    public static Task<CommunityListsActionResult> RunAsync(
        Session session, CommunityList list, bool accountLevel, CancellationToken ct)
        => VerbRunner.RunAsync(
            session,
            new ClientMessage
            {
                SetCommunityListMode = new SetCommunityListMode { List = list, AccountLevel = accountLevel },
            },
            "set_community_list_mode",
            evt => CommunityListMapper.Map(session, evt),
            ct);
}

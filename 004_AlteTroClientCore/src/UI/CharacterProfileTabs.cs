namespace AlteTro.Client.Core.UI;

/// <summary>The group-services row's action for one profile target.</summary>
public enum ProfileGroupAction
{
    /// <summary>No action (viewing yourself, or a non-leader viewing a group member).</summary>
    None,

    /// <summary>Send an invite to the target.</summary>
    Invite,

    /// <summary>Leader viewing a member: remove that member.</summary>
    Remove,
}

/// <summary>Pure derivation of one profile's tab-strip eligibility.</summary>
public readonly record struct CharacterProfileTabState(
    bool ShowAttributes,
    bool ShowLearning,
    bool ShowBundle,
    bool ShowWeave,
    bool ShowGroupServices,
    ProfileGroupAction GroupAction);

/// <summary>
/// The tab-visibility rules, lifted out of ImGui so tests can prove each rule
/// without a window. This is the <em>deriving</em> half (what each target is
/// entitled to).
/// </summary>
public static class CharacterProfileTabs
{
    /// <summary>
    /// <paramref name="isSelf"/> shows the four self-only tabs;
    /// Group Services shows for self or any target in my group.
    /// Invite for a non-member; Remove only when I lead a target already in my
    /// group; None otherwise.
    /// </summary>
    public static CharacterProfileTabState Compute(
        bool isSelf, bool targetInGroup, bool viewerIsLeader) => new(
        isSelf,
        isSelf,
        isSelf,
        isSelf,
        isSelf || targetInGroup,
        GroupActionFor(isSelf, targetInGroup, viewerIsLeader));

    /// <summary>Action rule alone, split out so the matrix tests read as a line each.</summary>
    public static ProfileGroupAction GroupActionFor(
        bool isSelf, bool targetInGroup, bool viewerIsLeader) =>
        ResolveGroupAction(isSelf, targetInGroup, viewerIsLeader);

    /// <summary>
    /// Self is checked first, so a self view never gets an action even when targetInGroup is true.
    /// </summary>
    private static ProfileGroupAction ResolveGroupAction(
        bool isSelf, bool targetInGroup, bool viewerIsLeader)
    {
        if (isSelf)
        {
            return ProfileGroupAction.None;
        }
        if (!targetInGroup)
        {
            return ProfileGroupAction.Invite;
        }
        // A group member can be removed only by the leader. A non-leader viewing a member gets
        // None, while Group Services still shows for that member.
        return viewerIsLeader ? ProfileGroupAction.Remove : ProfileGroupAction.None;
    }
}

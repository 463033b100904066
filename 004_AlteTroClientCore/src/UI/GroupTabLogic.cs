using System.Collections.Generic;
using System.Linq;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Group-tab readout maths: the level-sync strip and whether the Sync item
/// is shown and usable.
/// </summary>
public static class GroupTabLogic
{
    /// <summary>
    /// Builds the group tab's sync state; a null entry in the group is skipped, never matched as
    /// leader or designee.
    /// </summary>
    public static GroupTabState Compute(IReadOnlyList<GroupMemberSnapshot> group, GroupSyncSnapshot sync)
    {
        // A group of 0 or 1 is locked out.
        var isSolo = group.Count <= 1;
        var selfIsLeader = group.Any(static m => m is not null && m.IsSelf && m.IsLeader);

        // The designee is looked up among the group to label the strip.
        GroupMemberSnapshot? designee = sync.Synced
            ? group.FirstOrDefault(m => m is not null && m.Serial == sync.DesigneeSerial)
            : null;

        // A pending desync overrides the designee label while still counting as synced.
        var strip = sync.Synced
            ? sync.DesyncPending
                ? new SyncStrip("Ending", "Level sync ends in a few seconds.", true)
                : new SyncStrip("On",
                    designee is null ? $"Synced to level {sync.Level}" : $"Synced to {designee.Name} · level {sync.Level}",
                    true)
            : isSolo
                ? new SyncStrip("Off", "Needs a group of two or more.", false)
                : new SyncStrip("Off", "Syncs everyone down to the lowest-level group member.", false);

        // The item is shown when the group is locked or the player leads it;
        // a locked group shows it but disabled.
        var showItem = (!sync.Synced && (isSolo || selfIsLeader))
            || (sync.Synced && (isSolo || selfIsLeader));
        // Enabled only for a leader in a group of two or more, and not while a desync is pending.
        var showItemEnabled = !isSolo && selfIsLeader && !sync.DesyncPending;

        return new GroupTabState(isSolo, showItem, showItemEnabled, strip);
    }

    /// <summary>
    /// The level readout under a portrait: the member's base level (or its level
    /// when no base level is known), and the level shown, which drops to the
    /// member's current level while synced below the base level.
    /// </summary>
    public static LevelReadout Readout(GroupMemberSnapshot member, GroupSyncSnapshot sync)
    {
        // A base level of zero means unknown, so the current level stands in for it.
        var baseLevel = member.BaseLevel == 0u ? member.Level : member.BaseLevel;
        // Shows the current level only while synced and below the base level, so a base of 50 and
        // level 30 reads 50/30 when synced and 50/50 otherwise.
        var shownLevel = sync.Synced && member.Level < baseLevel ? member.Level : baseLevel;
        return new LevelReadout(baseLevel, shownLevel);
    }
}

namespace AlteTro.Client.Core.UI;

/// <summary>
/// The pure half of the party roster: composition and ordering, with no engine types.
/// The widget owns the nodes; only the decisions below are covered by a test, because the
/// engine's node types cannot be loaded outside the engine.
/// </summary>
public static class PartyRoster
{
    /// <summary>
    /// Above this many members the roster switches to compact cards, which keep each member on
    /// a single line.
    /// </summary>
    public const int CompactThreshold = 5;

    public static bool UseCompactCards(int memberCount) => memberCount > CompactThreshold;

    /// <summary>
    /// The stack is only shown when the party holds more than one member.
    /// </summary>
    public static bool ShowStack(int memberCount) => memberCount > 1;

    /// <summary>Writes the group into <paramref name="into"/> with the local character's own entry
    /// first and everything else after, without re-ordering the rest.</summary>
    ///
    /// <remarks>
    /// The rest keep the order the roster arrived in from the server.
    ///
    /// Matching on <c>IsSelf</c> rather than name, so a name mismatch cannot leave the local
    /// character out of the first slot.
    ///
    /// Kept out of the widget so the ordering is covered without loading engine nodes.
    /// </remarks>
    public static void SelfFirst(IReadOnlyList<GroupMemberSnapshot> group, List<GroupMemberSnapshot> into)
    {
        // Clearing first lets a caller reuse one list across updates without old members staying
        // in it.
        into.Clear();

        // Every IsSelf entry is copied, so if more than one is flagged, all come first in their
        // arrival order.
        for (var i = 0; i < group.Count; i++)
        {
            if (group[i].IsSelf)
            {
                into.Add(group[i]);
            }
        }

        // The second pass keeps server order for the others. Each member appears exactly once
        // across both passes.
        for (var i = 0; i < group.Count; i++)
        {
            if (!group[i].IsSelf)
            {
                into.Add(group[i]);
            }
        }
    }

    /// <summary>Whether the rendered slots already hold this exact roster, in this order.
    /// Serial as much as count — two different four-person parties are still four seats.</summary>
    public static bool SerialsMatch(IReadOnlyList<GroupMemberSnapshot> members, IReadOnlyList<uint> serials)
    {
        // Comparing lengths first avoids indexing past the shorter list, and means a roster that
        // only grew or shrank counts as a mismatch.
        if (members.Count != serials.Count)
        {
            return false;
        }

        for (var i = 0; i < members.Count; i++)
        {
            if (members[i].Serial != serials[i])
            {
                return false;
            }
        }

        return true;
    }
}

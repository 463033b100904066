/*
 * Turns one server event into a community-lists result paired with a fresh session snapshot. A
 * lists-state event succeeds with the lists, a command rejection fails with its reason and detail,
 * and any other event fails with no reason. Each branch snapshots the session at the moment of
 * mapping.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

internal static class CommunityListMapper
{
    public static CommunityListsActionResult Map(Session session, ServerEvent evt)
    {
        if (evt.PayloadCase == ServerEvent.PayloadOneofCase.CommunityListsState)
        {
            return new CommunityListsActionResult
            {
                Success = true,
                Lists = evt.CommunityListsState,
                GameState = session.Snapshot()
            };
        }

        if (evt.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected)
        {
            return new CommunityListsActionResult
            {
                Success = false,
                RejectReason = evt.CommandRejected.Reason,
                RejectDetail = VerbRunner.RejectDetail(evt.CommandRejected),
                GameState = session.Snapshot()
            };
        }

        // Any other payload still maps to a failure, so Map never returns null.
        return new CommunityListsActionResult { Success = false, GameState = session.Snapshot() };
    }
}

public sealed class CommunityListsActionResult
{
    public required bool Success { get; init; }
    public CommunityListsState? Lists { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}

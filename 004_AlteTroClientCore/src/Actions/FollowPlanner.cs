/*
 * Chooses one next move for following, or attacking, a visible entity on a single map. The move is
 * stop, hold, turn, assail, a one-tile walk, or unreachable.
 */
using AlteTro.Client.Core.Assets;
using AlteTro.Client.Core.Rendering;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class FollowPlanner
{
    public static FollowDecision Decide(
        MapData map,
        GameState state,
        uint targetSerial,
        bool assail,
        ref uint? plannedMapId)
    {
        // The first call pins plannedMapId to the current map; after the player changes maps,
        // every later call returns Stop.
        var mapId = plannedMapId ??= state.MapId;
        if (state.MapId != mapId)
            return FollowDecision.Stop;

        if (!state.VisibleEntities.TryGetValue(targetSerial, out var target))
            return FollowDecision.Stop;

        int x = state.X, y = state.Y;
        int tx = target.X, ty = target.Y;
        // Manhattan distance: from (3,4) to (5,4) it is 2, so the planner walks; from (4,4) it is
        // 1, so it holds or attacks.
        var distance = Math.Abs(x - tx) + Math.Abs(y - ty);
        if (distance == 0)
            return FollowDecision.Stop;

        if (distance == 1)
        {
            if (!assail)
                return FollowDecision.Hold;

            var heading = Pathfinding.StepDirection(x, y, tx, ty);
            return state.Facing != heading
                ? new FollowDecision(FollowActionKind.Turn, heading)
                : new FollowDecision(FollowActionKind.Assail, heading);
        }

        var occupied = Pathfinding.BlockingOccupancy(state);
        // Other entities block the path except on the target's own tile, which must stay enterable
        // as the goal.
        var path = Pathfinding.FindPath(map, x, y, tx, ty,
            (nx, ny) => Pathfinding.WallBlocks(map, state, nx, ny)
                || ((nx != tx || ny != ty) && occupied.Contains((nx, ny))));
        if (path.Count == 0)
            return FollowDecision.Unreachable;

        // Only the first step of the path is used; each call finds a fresh path.
        var (nextX, nextY) = path[0];
        return new FollowDecision(FollowActionKind.Walk, Pathfinding.StepDirection(x, y, nextX, nextY));
    }
}

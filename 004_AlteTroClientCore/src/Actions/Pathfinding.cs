using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>Grid steps for the follow autopilot: North is y-1, East x+1, South y+1, West x-1.</summary>
public static class Pathfinding
{
    private static readonly (int Dx, int Dy)[] Steps = [(0, -1), (1, 0), (0, 1), (-1, 0)];

    /// <summary>The heading from (x,y) toward (tx,ty); the larger axis wins, x on a tie.</summary>
    public static Direction StepDirection(int x, int y, int tx, int ty)
    {
        int dx = tx - x, dy = ty - y;
        if (Math.Abs(dx) >= Math.Abs(dy) && dx != 0) return dx > 0 ? Direction.East : Direction.West;
        return dy < 0 ? Direction.North : Direction.South;
    }

    /// <summary>Tiles held by visible entities that block walking (players, monsters, NPCs).</summary>
    public static ISet<(int, int)> BlockingOccupancy(GameState state) =>
        state.VisibleEntities.Values
            .Where(e => e.Serial != state.CharacterId && e.Type is EntityType.Aisling or EntityType.Monster or EntityType.Mundane or EntityType.SummonedCreature)
            .Select(e => (e.X, e.Y))
            .ToHashSet();

    public static bool WallBlocks(MapData map, GameState state, int x, int y) =>
        x < 0 || y < 0 || x >= map.Width || y >= map.Height || map.WallTiles[y * map.Width + x];

    /// <summary>Breadth-first 4-neighbour path; excludes the start, ends on the target, empty when none.</summary>
    public static IReadOnlyList<(int X, int Y)> FindPath(MapData map, int x, int y, int tx, int ty, Func<int, int, bool> blocked)
    {
        var from = new Dictionary<(int, int), (int, int)> { [(x, y)] = (x, y) };
        var queue = new Queue<(int X, int Y)>();
        queue.Enqueue((x, y));
        while (queue.Count > 0)
        {
            var cur = queue.Dequeue();
            if (cur == (tx, ty))
            {
                var path = new List<(int X, int Y)>();
                for (var p = cur; p != (x, y); p = from[p]) path.Add(p);
                path.Reverse();
                return path;
            }
            foreach (var (dx, dy) in Steps)
            {
                var next = (cur.X + dx, cur.Y + dy);
                if (next.Item1 < 0 || next.Item2 < 0 || next.Item1 >= map.Width || next.Item2 >= map.Height) continue;
                if (from.ContainsKey(next) || blocked(next.Item1, next.Item2)) continue;
                from[next] = cur;
                queue.Enqueue(next);
            }
        }
        return [];
    }
}

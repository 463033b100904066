using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Resolves which clickable entity a click on the explore grid should target.
/// </summary>
public static class ClickableHitTest
{
    /// <summary>
    /// Entity the mouse is over on a given tile, or <see langword="null"/> when none is.
    /// <para>
    /// The own character is a candidate only when <paramref name="includeSelf"/> is set; every
    /// candidate must pass <paramref name="eligible"/>.
    /// </para>
    /// <para>
    /// Several entities can share a tile; the one that appeared most recently
    /// (<see cref="VisibleEntity.AppearanceOrder"/>) wins.
    /// </para>
    /// </summary>
    public static ClickableHit? PickOnTile(
        GameState snap,
        int tileX,
        int tileY,
        Func<EntityType, bool> eligible,
        bool includeSelf)
    {
        // The own character starts at order zero, so any other entity on the tile with a positive
        // appearance order outranks it.
        ClickableHit? best = null;
        long bestOrder = long.MinValue;
        if (includeSelf
            && snap.CharacterId != 0
            && snap.X == tileX
            && snap.Y == tileY
            && eligible(EntityType.Aisling))
        {
            best = new ClickableHit(snap.CharacterId, EntityType.Aisling);
            bestOrder = 0L;
        }

        foreach (var (entityId, entity) in snap.VisibleEntities)
        {
            // The own character is handled above under includeSelf; skipping it here stops it
            // being picked when includeSelf is false.
            if (entityId == snap.CharacterId) continue;
            if (entity.X != tileX || entity.Y != tileY) continue;

            // An entity of unknown type is treated as a player.
            var resolved = entity.Type == EntityType.Unspecified ? EntityType.Aisling : entity.Type;
            if (!eligible(resolved)) continue;

            // Strictly greater keeps the first entity seen when two share the same order, so a tie
            // never replaces the current pick.
            if (best == null || entity.AppearanceOrder > bestOrder)
            {
                best = new ClickableHit(entityId, resolved);
                bestOrder = entity.AppearanceOrder;
            }
        }

        return best;
    }
}

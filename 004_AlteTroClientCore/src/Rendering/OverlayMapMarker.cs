using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Coarse renderer classification for one visible entity before minimap styling.
/// </summary>
public enum OverlayMapMarkerKind
{
    Player,
    Monster,
    Mundane,
    DownedPlayer,
}

/// <summary>
/// Pure marker-classification helper for the minimap: keeps the wire <see cref="EntityType"/>
/// taxonomy in one place so minimap presentation does not need another
/// <see cref="EntityType"/> allowlist to interpret authoritative entity snapshots.
/// </summary>
public static class OverlayMapMarker
{
    public static OverlayMapMarkerKind? Classify(EntityType type)
    {
        // Route through ClassifyEntityType so the overlay's own player/monster threshold
        // stays in lockstep with the live renderer's.
        var bucket = EntityDrawListBuilder.ClassifyEntityType(type);
        if (bucket is not { } mapped)
        {
            return null;
        }

        return mapped switch
        {
            DrawableKind.Aisling => OverlayMapMarkerKind.Player,
            // Monster is the only bucket with three coarse-map views.
            DrawableKind.Monster => type switch
            {
                EntityType.Mundane => OverlayMapMarkerKind.Mundane,
                EntityType.DownedPlayer => OverlayMapMarkerKind.DownedPlayer,
                _ => OverlayMapMarkerKind.Monster,
            },
            // Items and any other bucket stay off the map overlay.
            _ => null,
        };
    }
}

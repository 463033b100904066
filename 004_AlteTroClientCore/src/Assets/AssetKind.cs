namespace AlteTro.Client.Core.Assets;

/// <summary>What kind of asset an <see cref="AssetNotFoundException"/> reports missing.</summary>
public enum AssetKind
{
    Tile,
    MapForegroundTile,
    Map,
    Aisling,
    AislingBody,
    AislingBodyAnimation,
    Monster,
    Item,
    SkillIcon,
    SpellIcon,
    LegendIcon,
    Hud,
}

using System.Collections.Generic;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Human labels and icon animation names for <c>EquipmentSlots</c> slot
/// indices — one shared decision so the client shells' equipment grids and
/// lists read (and key icons) identically.  Slot semantics live on the
/// server; this table only names them.
/// </summary>
public static class EquipmentSlotLabels
{
    /// <summary>
    /// The slot order the EquipmentSlots grid draws in — all 18 slots, with
    /// the helmet first.  Explicit because the draw order is not the plain
    /// slot-index order 1..18.
    /// </summary>
    public static readonly IReadOnlyList<uint> CanonicalDisplaySlots = new uint[]
        { 4, 16, 6, 5, 2, 15, 1, 3, 7, 8, 9, 10, 11, 12, 13, 17, 18, 14 };

    /// <summary>
    /// Human label for a slot index from 1 to 18. Any other index, including 0, falls back to "Slot
    /// N" rather than null, so a grid always has text to show. For example, Label(19) returns "Slot
    /// 19", while IconName(19) returns null.
    /// </summary>
    public static string Label(uint slot) => slot switch
    {
        1 => "Weapon",
        2 => "Armor",
        3 => "Shield",
        4 => "Helmet",
        5 => "Earring",
        6 => "Necklace",
        7 => "Ring (L)",
        8 => "Ring (R)",
        9 => "Gauntlet (L)",
        10 => "Gauntlet (R)",
        11 => "Waist",
        12 => "Greaves",
        13 => "Boots",
        14 => "Aura",
        15 => "Overcoat",
        16 => "Over-Helmet",
        17 => "Head Accessory",
        18 => "Body Accessory",
        _ => $"Slot {slot}",
    };

    /// <summary>
    /// The HUD icon animation name for an equipped-item slot, or null for an
    /// unknown slot.  The paired ring/gauntlet slots share one icon name.
    /// </summary>
    public static string? IconName(uint slot) => slot switch
    {
        1 => "weapon",
        2 => "armor",
        3 => "shield",
        4 => "helmet",
        5 => "earring",
        6 => "necklace",
        7 or 8 => "ring",
        9 or 10 => "gauntlet",
        11 => "waist",
        12 => "greaves",
        13 => "boots",
        14 or 17 or 18 => "accessory",
        15 => "overcoat",
        16 => "crown",
        _ => null,
    };
}

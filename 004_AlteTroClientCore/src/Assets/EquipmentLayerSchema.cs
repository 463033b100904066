namespace AlteTro.Client.Core.Assets;

/// <summary>
/// Catalogs every equipment layer by how its frame is horizontally placed onto a character.
/// </summary>
public static class EquipmentLayerSchema
{
    /// <summary>Returns the horizontal shift mode <paramref name="layer"/> uses.</summary>
    public static HorizontalShiftMode ShiftModeFor(EquipmentLayer layer) =>
        layer switch
        {
            EquipmentLayer.Head or
            EquipmentLayer.HeadFrontDetail or
            EquipmentLayer.HeadBackDetail or
            EquipmentLayer.Shield => HorizontalShiftMode.LayerPadded,

            EquipmentLayer.Boots or
            EquipmentLayer.ArmorTorso or
            EquipmentLayer.ArmorArms or
            EquipmentLayer.Overcoat or
            EquipmentLayer.OvercoatArms or
            EquipmentLayer.Pants => HorizontalShiftMode.BboxCentered,

            EquipmentLayer.Weapon or
            EquipmentLayer.WeaponParry or
            EquipmentLayer.AccessoryFront or
            EquipmentLayer.AccessoryBack => HorizontalShiftMode.HandHeld,

            _ => throw new ArgumentOutOfRangeException(
                nameof(layer),
                layer,
                "Unknown layer"),
        };
}

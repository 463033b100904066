namespace AlteTro.Client.Core.Assets;

/// <summary>One equipment art layer; the byte value is part of the archive key.</summary>
public enum EquipmentLayer : byte
{
    Shield,
    Head,
    HeadFrontDetail,
    HeadBackDetail,
    Boots,
    ArmorTorso,
    Overcoat,
    ArmorArms,
    OvercoatArms,
    Weapon,
    WeaponParry,
    AccessoryFront,
    AccessoryBack,
    Pants,
}

using AlteTro.AssetArchive.Format;
using AlteTro.Client.Core.Assets;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// The (equip layer, asset-server directory name, male-art-shared flag) table for the equipment
/// archive. The flag marks layers whose art has no separate female sheets: the male art serves both
/// sexes, so male-sex source is compiled under both target sexes.
/// </summary>
internal static class EquipmentLayerDirectories
{
    /// <summary>
    /// Keys are compared ordinally, so directory names must match case exactly; a name not in the
    /// table does not resolve.
    /// </summary>
    private static readonly Dictionary<string, LayerSpec> ByDirName = new(StringComparer.Ordinal)
    {
        ["head"] = new(EquipmentLayer.Head, MaleArtSharedAcrossSexes: false),
        ["head-front"] = new(EquipmentLayer.HeadFrontDetail, MaleArtSharedAcrossSexes: false),
        ["head-back"] = new(EquipmentLayer.HeadBackDetail, MaleArtSharedAcrossSexes: false),
        ["boots"] = new(EquipmentLayer.Boots, MaleArtSharedAcrossSexes: false),
        ["armor"] = new(EquipmentLayer.ArmorTorso, MaleArtSharedAcrossSexes: false),
        ["overcoat"] = new(EquipmentLayer.Overcoat, MaleArtSharedAcrossSexes: false),
        ["arms"] = new(EquipmentLayer.ArmorArms, MaleArtSharedAcrossSexes: false),
        ["overcoat-arms"] = new(EquipmentLayer.OvercoatArms, MaleArtSharedAcrossSexes: false),
        ["weapon"] = new(EquipmentLayer.Weapon, MaleArtSharedAcrossSexes: false),
        ["weapon-parry"] = new(EquipmentLayer.WeaponParry, MaleArtSharedAcrossSexes: false),
        ["shield"] = new(EquipmentLayer.Shield, MaleArtSharedAcrossSexes: true),
        ["accessory-front"] = new(EquipmentLayer.AccessoryFront, MaleArtSharedAcrossSexes: false),
        ["accessory-back"] = new(EquipmentLayer.AccessoryBack, MaleArtSharedAcrossSexes: false),
        ["pants"] = new(EquipmentLayer.Pants, MaleArtSharedAcrossSexes: true),
    };

    internal readonly record struct LayerSpec(EquipmentLayer Layer, bool MaleArtSharedAcrossSexes);

    internal static bool TryResolve(string dirName, out LayerSpec spec) => ByDirName.TryGetValue(dirName, out spec);

    /// <summary>
    /// The explicit (sex, id) lookups a piece serves. A male-source piece of a male-shared layer (shield,
    /// pants) is served for both sexes at its id; every other piece is served at its own sex only.
    /// </summary>
    internal static (Sex Sex, uint Id)[] EmissionTargets(LayerSpec spec, Sex pieceSex, uint pieceId)
    {
        // Female pieces, and every piece of an unshared layer, serve only their own sex and id.
        if (!spec.MaleArtSharedAcrossSexes || pieceSex != Sex.Male)
        {
            return new[] { (pieceSex, pieceId) };
        }

        // Male art on a shared layer yields two targets with the same id, so each silhouette is
        // written twice.
        return new[] { (Sex.Male, pieceId), (Sex.Female, pieceId) };
    }
}

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Source-of-truth for cross-family coupling: the <em>sufficient set</em>
/// rules a download set must satisfy (e.g. a monster sprite never without
/// its monster-meta sidecar, or vice versa), plus the families that depend
/// on runtime dye.
/// </summary>
public static class FamilyCoupling
{
    /// <summary>
    /// How broadly a <see cref="Dependency"/> expands once the
    /// <see cref="Dependency.Required"/> family is in the compiled
    /// download set:
    /// <list type="bullet">
    ///   <item><term><see cref="Id"/></term>
    ///     <description>One extra mapping by numeric family Id.</description></item>
    ///   <item><term><see cref="IdAndSex"/></term>
    ///     <description>Every mapping sharing both numeric Id and Sex
    ///     in the competing family.</description></item>
    ///   <item><term><see cref="IdSexAndLayer"/></term>
    ///     <description>Narrower than <see cref="IdAndSex"/>: exactly
    ///     one mapping matching Id, Sex <em>and</em> EquipmentLayer
    ///     in the competing family.</description></item>
    /// </list>
    /// </summary>
    public enum CouplingGrain
    {
        /// <summary>
        /// These values are listed from broadest to narrowest match. Consumers may rely on this
        /// ordering, so new members should be placed with care.
        /// </summary>
        Id,
        IdAndSex,
        IdSexAndLayer,
    }

    /// <summary>
    /// One sufficient-set constraint: if
    /// <paramref name="Required"/> is in the download set,
    /// <paramref name="Dependent"/> must be too (see
    /// <see cref="CouplingGrain"/> for how far the expansion reaches).
    /// </summary>
    public readonly record struct Dependency(
        AssetFamily Dependent,
        AssetFamily Required,
        CouplingGrain Grain);

    /// <summary>
    /// The statically-enforced coupling rules.
    /// </summary>
    public static readonly IReadOnlyList<Dependency> Requires =
    [
        // Monster sprite ↔ monster metadata tables.
        new(AssetFamily.MonsterSprite, AssetFamily.MonsterMeta, CouplingGrain.Id),
        new(AssetFamily.MonsterMeta, AssetFamily.MonsterSprite, CouplingGrain.Id),
        // Aisling body animation atlas ↔ the body for the same (Id, Sex).
        new(AssetFamily.AislingBodyAnimation, AssetFamily.AislingBody, CouplingGrain.IdAndSex),
    ];

    /// <summary>
    /// Runtime-dye-dependent families.
    /// </summary>
    public static readonly IReadOnlySet<AssetFamily> DyeDependent =
        new HashSet<AssetFamily>
        {
            AssetFamily.AislingEquipment, AssetFamily.WeaponArt,
        };
}

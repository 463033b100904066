using AlteTro.Assets.WorkingFormat;
using AlteTro.Assets.WorkingFormat.Validation;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Compile;

/// <summary>Working-format checks of a sprite piece, reported as compile conformance violations.</summary>
internal static class SpritePieceConformance
{
    /// <summary>Clips every facing of a base body must resolve (directly or mirrored) for its idle and walk phases.</summary>
    internal static readonly string[] BaseClips = ["idle", "walk"];

    public static IReadOnlyList<ConformanceViolation> Structural(
        string family, string key, string dir, SpritePieceConstraints? constraints = null) =>
        Map(family, key, SpritePieceValidator.ValidateDirectory(dir, constraints)).ToList();

    public static IEnumerable<ConformanceViolation> Map(
        string family, string source, IReadOnlyList<WorkingFormatViolation> violations) =>
        violations.Select(v => new ConformanceViolation(family, source, v.Rule, $"{v.Path}: {v.Message}"));

    public static void AddMissingBaseClips(
        string family, string key, SpritePieceManifest manifest, List<ConformanceViolation> violations)
    {
        foreach (var clip in BaseClips)
            foreach (var direction in EquipmentSpriteCompiler.AllDirections)
                if (SpritePieceLoader.ResolveClip(manifest, clip, direction) is null)
                    violations.Add(new ConformanceViolation(family, key, "base-clip-missing",
                        $"the base body has no '{clip}' clip for {direction}"));
    }
}

using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Compile;

// Shared enumeration of the per-piece artistry under
// <sourceDir>/equipment/<LayerName>/<pieceId>/{male,female}/ for the layers that resolve to a flat
// apparel-slot map (see <see cref="EquipmentLayerDirectories" />). Both the runtime payload compiler
// and the conformance lint walk the disk through this one source so they can never disagree about
// which (layer, piece, sex) tuples exist — the batch *order* they each sort into is their own job.
//
// Layer directories that do not resolve to a spec are skipped silently, as are piece directories
// whose name is not a numeric id.
//
// A male-art-shared layer (<see cref="EquipmentLayerDirectories.LayerSpec.MaleArtSharedAcrossSexes" />)
// ships male art only: a female on-disk directory there is never yielded here. That is asserted
// loudly at the lint gate via <see cref="GuardViolations" /> rather than silently here.
internal static class EquipmentPieces
{
    /// <summary>
    /// Yields each (layer spec, piece id, sex, directory) tuple that exists on disk. Enumeration
    /// order follows the file system and is unspecified, so callers sort into their own batch
    /// order.
    /// </summary>
    internal static IEnumerable<(EquipmentLayerDirectories.LayerSpec Spec, uint PieceId, Sex Sex, string Dir)>
        Enumerate(string sourceDir)
    {
        var root = Path.Combine(sourceDir, "equipment");
        if (!Directory.Exists(root))
        {
            // A tree with no equipment directory yields nothing rather than failing.
            yield break;
        }

        foreach (var layerDir in Directory.EnumerateDirectories(root))
        {
            var layerName = Path.GetFileName(layerDir);
            if (!EquipmentLayerDirectories.TryResolve(layerName, out var spec))
            {
                continue;
            }

            foreach (var idDir in Directory.EnumerateDirectories(layerDir))
            {
                // Non-numeric directory names are skipped; a negative or out-of-range id also
                // fails uint parsing and is skipped.
                if (!uint.TryParse(Path.GetFileName(idDir), out var pieceId))
                {
                    continue;
                }

                foreach (var (sexDirName, sex) in new[]
                         {
                             ("male", Sex.Male),
                             ("female", Sex.Female),
                         })
                {
                    // Female art under a male-art-shared layer is never yielded; GuardViolations
                    // reports it instead, so the two loops must keep the same skip rules.
                    if (spec.MaleArtSharedAcrossSexes && sex == Sex.Female)
                    {
                        continue;
                    }

                    var sexDir = Path.Combine(idDir, sexDirName);
                    // A piece may ship only one sex; the missing sex simply yields nothing.
                    if (!Directory.Exists(sexDir))
                    {
                        continue;
                    }

                    yield return (spec, pieceId, sex, sexDir);
                }
            }
        }
    }

    // Flags every female on-disk piece directory under a male-art-shared layer
    // (<see cref="EquipmentLayerDirectories.LayerSpec.MaleArtSharedAcrossSexes" />). These directories
    // are never compiled: the enumeration above skips them silently, so the lint gate names them instead.
    internal static IEnumerable<ConformanceViolation> GuardViolations(string sourceDir, string family)
    {
        // Walks the same tree as Enumerate with the same layer and id filters, so a directory
        // reported here is exactly one Enumerate skipped.
        var root = Path.Combine(sourceDir, "equipment");
        if (!Directory.Exists(root))
        {
            yield break;
        }

        foreach (var layerDir in Directory.EnumerateDirectories(root))
        {
            var layerName = Path.GetFileName(layerDir);
            if (!EquipmentLayerDirectories.TryResolve(layerName, out var spec)
                || !spec.MaleArtSharedAcrossSexes)
            {
                continue;
            }

            foreach (var idDir in Directory.EnumerateDirectories(layerDir))
            {
                if (!uint.TryParse(Path.GetFileName(idDir), out var pieceId))
                {
                    continue;
                }

                // Only the presence of the directory matters; an empty female directory is still
                // reported.
                if (Directory.Exists(Path.Combine(idDir, "female")))
                {
                    yield return new ConformanceViolation(
                        family,
                        $"{layerName}/{pieceId}/Female",
                        "female-piece-unexpected",
                        $"a female {layerName} piece is present on disk; {layerName} ships male art only and "
                        + "the compiler shares it across both sexes' keys, so this art would be dropped invisibly.");
                }
            }
        }
    }
}

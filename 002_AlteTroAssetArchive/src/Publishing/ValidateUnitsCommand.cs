using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Sync;

namespace AlteTro.AssetArchive.Publishing;

/// <summary>
/// Checks that an archive (or its .skel) holds whole units: for every <see cref="FamilyCoupling.Requires"/>
/// rule, each key of the Required family has a key of the Dependent family at the rule's grain.
/// Prints each violation; exit 0 when none, 1 otherwise, 2 on a usage error.
/// </summary>
public static class ValidateUnitsCommand
{
    public static int Run(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("validate-units: usage: lrar validate-units <archive.lrar|.skel>");
            return 2;
        }

        var keys = InspectCommand.OpenSkeleton(args[0]).Entries.Select(e => e.Key).ToList();
        int violations = 0;
        foreach (var rule in FamilyCoupling.Requires)
        {
            var dependents = keys.Where(k => k.Family == rule.Dependent)
                .Select(k => Unit(k, rule.Grain)).ToHashSet();
            foreach (var unit in keys.Where(k => k.Family == rule.Required).Select(k => Unit(k, rule.Grain)).Distinct())
            {
                if (dependents.Contains(unit)) continue;
                Console.WriteLine($"{rule.Required} {unit} has no {rule.Dependent} entry ({rule.Grain})");
                violations++;
            }
        }

        Console.WriteLine(violations == 0
            ? $"ok: {keys.Count} entries satisfy {FamilyCoupling.Requires.Count} coupling rules"
            : $"{violations} coupling violation(s)");
        return violations == 0 ? 0 : 1;
    }

    private static string Unit(AssetKey k, FamilyCoupling.CouplingGrain grain) => grain switch
    {
        FamilyCoupling.CouplingGrain.Id => $"id {k.Id}",
        FamilyCoupling.CouplingGrain.IdAndSex => $"id {k.Id} {k.Sex}",
        _ => $"id {k.Id} {k.Sex} {k.EquipmentLayer}",
    };
}

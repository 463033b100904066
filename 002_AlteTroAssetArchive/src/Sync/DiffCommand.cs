/*
 * Runs the diff subcommand: it takes exactly two archive paths, opens each as a skeleton through
 * InspectCommand.OpenSkeleton, compares them by blob content hash with ArchiveComparison.Compare,
 * and prints the counts and byte totals, returning 2 on bad usage and 0 otherwise.
 */
using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// <c>lrar diff &lt;a&gt; &lt;b&gt;</c>: prints a small summary of how, by-content-hash, archive <c>a</c> and <c>b</c>
/// differ.
/// </summary>
public static class DiffCommand
{
    public static int Run(string[] args)
    {
        // No flags are recognised, so every argument counts as a path and a third argument
        // triggers the usage error.
        var positional = new List<string>();
        for (int i = 0; i < args.Length; i++)
            positional.Add(args[i]);

        if (positional.Count != 2)
        {
            Console.Error.WriteLine("diff: usage: lrar diff <a> <b>");
            return 2;
        }

        var a = InspectCommand.OpenSkeleton(positional[0]);
        var b = InspectCommand.OpenSkeleton(positional[1]);
        var diff = ArchiveComparison.Compare(a, b);

        Console.WriteLine($"a: {positional[0]} ({a.UniqueBlobs.Count} unique blobs)");
        Console.WriteLine($"b: {positional[1]} ({b.UniqueBlobs.Count} unique blobs)");
        Console.WriteLine($"only in a:      {diff.OnlyInA.Count}");
        Console.WriteLine($"only in b:      {diff.OnlyInB.Count}");
        Console.WriteLine($"shared:         {diff.SharedBlobCount}");
        // This is the summed on-disk length of the blobs found only in b, i.e. what a lacks.
        Console.WriteLine($"a → b bytes:    {diff.BytesToReachBFromA:N0}");
        Console.WriteLine($"b → a bytes:    {diff.BytesToReachAFromB:N0}");
        return 0;
    }
}

/*
 * Parses a single file path, loads that file's archive skeleton and prints its header fields and
 * counts to standard output, returning 0. Argument errors print to standard error and return 2,
 * while loader failures are not caught here and propagate as exceptions.
 */
using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// <c>lrar inspect &lt;file&gt;</c>. Prints header fields + unique-blob count for either a
/// <c>.lrar</c> (skeleton loaded from disk) or a <c>.skel</c> (header+index+merkle only).
/// Read-only.
/// </summary>
public static class InspectCommand
{
    public static int Run(string[] args)
    {
        string? inputPath = null;
        for (int i = 0; i < args.Length; i++)
        {
            // The first argument is taken as the path whatever it looks like, so a flag-like
            // string such as "--help" is treated as a file name.
            if (inputPath == null) inputPath = args[i];
            else
            {
                Console.Error.WriteLine($"inspect: unexpected arg '{args[i]}'");
                return 2;
            }
        }

        // Reached only with an empty argument list.
        if (inputPath == null)
        {
            Console.Error.WriteLine("inspect: usage: lrar inspect <file>");
            return 2;
        }

        var skel = OpenSkeleton(inputPath);
        var h = skel.Header;

        Console.WriteLine($"file:            {inputPath}");
        Console.WriteLine($"format version:  {h.FormatVersion}");
        Console.WriteLine($"content version: {h.ContentVersion}");
        Console.WriteLine($"archive kind:    {h.Kind.ToString().ToLowerInvariant()}");
        // Hash fields print as lowercase hex, matching the key format used elsewhere in these
        // commands.
        Console.WriteLine($"index hash:      {Convert.ToHexStringLower(h.IndexHash)}");
        Console.WriteLine($"merkle root:     {Convert.ToHexStringLower(h.MerkleRoot)}");
        Console.WriteLine($"index length:    {h.IndexLength:N0}");
        Console.WriteLine($"payload length:  {h.PayloadLength:N0}");
        Console.WriteLine($"merkle length:   {h.MerkleLength:N0}");
        Console.WriteLine($"merkle leaf:     {h.MerkleLeafSize:N0}");
        Console.WriteLine($"entry count:     {skel.Entries.Count:N0}");
        Console.WriteLine($"unique blobs:    {skel.UniqueBlobs.Count:N0}");
        Console.WriteLine($".lrar size:      {skel.LrarFileSize:N0}");
        Console.WriteLine($".skel size:      {skel.SkelFileSize:N0}");
        return 0;
    }

    internal static ArchiveSkeleton OpenSkeleton(string path)
    {
        // The comparison is ordinal and case-sensitive, so "a.SKEL" or any other suffix goes to
        // the .lrar loader.
        if (path.EndsWith(".skel", StringComparison.Ordinal))
            return ArchiveSkeleton.FromSkelFile(path);
        return ArchiveSkeleton.FromLrarFile(path);
    }
}

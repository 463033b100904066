using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// <c>lrar emit-skel &lt;input.lrar&gt; [--out &lt;output.skel&gt;]</c>: writes just the skeleton sidecar for an
/// existing content archive. Without <c>--out</c>, the sidecar goes next to the input with <c>.skel</c> appended.
/// </summary>
public static class EmitSkelCommand
{
    public static int Run(string[] args)
    {
        string? input = null;
        string? output = null;

        for (int i = 0; i < args.Length; i++)
        {
            var arg = args[i];
            if (arg == "--out")
            {
                // Consumes the next argument as the path; a trailing --out with nothing after it
                // reads past the array end.
                output = args[++i];
                continue;
            }
            // The first non-flag argument is the input; any further one is rejected.
            if (input is null) { input = arg; continue; }
            Console.Error.WriteLine("emit-skel: unexpected arg '" + arg + "'");
            return 2;
        }

        if (input is null)
        {
            Console.Error.WriteLine("emit-skel: usage: lrar emit-skel <input.lrar> [--out <output.skel>]");
            return 2;
        }

        // Appends rather than replaces the extension, so game.lrar yields game.lrar.skel.
        output ??= input + ".skel";

        var skeleton = ArchiveSkeleton.FromLrarFile(input);
        // FileMode.Create truncates an existing sidecar at that path.
        using var stream = new FileStream(output, FileMode.Create, FileAccess.Write, FileShare.None);
        skeleton.WriteTo(stream);
        Console.WriteLine($"wrote {output} ({skeleton.SkelFileSize:N0} bytes)");
        return 0;
    }
}

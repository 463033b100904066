/*
 * Parses command-line flags into compile settings and passes them to ArchiveCompiler.Run, whose
 * result becomes the exit code; an unknown flag or a missing required flag returns 2 before
 * anything is compiled.
 */
namespace AlteTro.AssetArchive.Compile;

public static class CompileCommand
{
    public static int Run(string[] args)
    {
        string? sourceDir = null;
        string? mapsDir = null;
        string? outputPath = null;
        int zstdLevel = BlobCodec.ZstdLevel;
        // Used when --content-version is not given.
        uint contentVersion = 5;

        // Each flag takes the following argument as its value, so ++i skips past it; a repeated
        // flag overwrites the earlier value.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--source-dir":   sourceDir = args[++i]; break;
                case "--maps-dir":     mapsDir = args[++i]; break;
                case "--output":       outputPath = args[++i]; break;
                // int.Parse throws on a non-numeric value rather than returning 2.
                case "--zstd-level":   zstdLevel = int.Parse(args[++i]); break;
                case "--content-version": contentVersion = uint.Parse(args[++i]); break;
                default:
                    Console.Error.WriteLine($"compile: unknown arg '{args[i]}'");
                    return 2;
            }
        }

        if (sourceDir is null || outputPath is null)
        {
            Console.Error.WriteLine("compile: --source-dir and --output are required. --maps-dir is optional (defaults to <source-dir>/maps).");
            return 2;
        }

        // Map sources default to the maps folder under the source tree.
        mapsDir ??= Path.Combine(sourceDir, "maps");

        return ArchiveCompiler.Run(sourceDir, mapsDir, outputPath, zstdLevel, contentVersion, null, true, null, null);
    }
}

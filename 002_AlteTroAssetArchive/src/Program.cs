/*
 * Dispatches the lrar command line: the first argument selects a verb, and the remaining arguments
 * go to that verb's command, whose return value becomes the process exit code.
 */
using System;
using AlteTro.AssetArchive.Compile;
using AlteTro.AssetArchive.Publishing;
using AlteTro.AssetArchive.Sync;

namespace AlteTro.AssetArchive;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no arguments, usage goes to stderr and exit code 1 is returned, kept apart from
        // code 2 for an unknown verb.
        if (args.Length == 0)
        {
            Console.Error.WriteLine(
                "usage: lrar <verb> [args]\n" +
                "verbs:\n" +
                "  compile    --source-dir <Assets tree> --output <out.lrar>\n" +
                "             [--maps-dir <override; default <source-dir>/maps>]\n" +
                "             [--zstd-level <int>] [--content-version <uint>]\n" +
                "  inspect    <file>\n" +
                "  diff       <a> <b>\n" +
                "  emit-skel  <input.lrar> [--out <output.skel>]\n" +
                "  subset     <input.lrar> --keys <keyfile> --out <output.lrar>\n" +
                "             [--zstd-level <int>] [--content-version <uint>] [--allow-missing]\n" +
                "  validate-units <archive.lrar|.skel>\n");
            return 1;
        }

        // The range args[1..] drops the verb, so "inspect a.lrar" hands ["a.lrar"] to
        // InspectCommand.Run; verb matching is exact and case-sensitive.
        return args[0] switch
        {
            "compile"    => CompileCommand.Run(args[1..]),
            "inspect"    => InspectCommand.Run(args[1..]),
            "diff"       => DiffCommand.Run(args[1..]),
            "emit-skel"  => EmitSkelCommand.Run(args[1..]),
            "subset"     => SubsetCommand.Run(args[1..]),
            "validate-units" => ValidateUnitsCommand.Run(args[1..]),
            _            => Fail("unknown verb: " + args[0]),
        };
    }

    /// <summary>
    /// Shared exit path for an unrecognised verb.
    /// </summary>
    private static int Fail(string msg)
    {
        Console.Error.WriteLine(msg);
        return 2;
    }
}

using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Reader;
using AlteTro.AssetArchive.Writer;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// <c>lrar subset &lt;input.lrar&gt; --keys &lt;keyfile&gt; --out &lt;output.lrar&gt;</c>.
/// Streams only the requested entries (one asset-key hex string per line in the key file) into a
/// <c>.lrar</c> at the given zstd level.
///
/// Per-blob zstd levels are NOT preserved — the writer applies one level to every blob it emits;
/// the decompressor's read side doesn't care what level it was written at.
/// <c>--zstd-level</c> defaults to 6. Content version defaults to the input archive's.
/// </summary>
public static class SubsetCommand
{
    public static int Run(string[] args)
    {
        string? input = null, keyFile = null, output = null;
        int zstdLevel = BlobCodec.ZstdLevel;
        uint? contentVersion = null;
        bool allowMissing = false;

        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--keys":
                    // An option given as the last argument has no value, so args[++i] throws
                    // instead of reporting usage.
                    keyFile = args[++i];
                    break;
                case "--out":
                    output = args[++i];
                    break;
                case "--zstd-level":
                    zstdLevel = int.Parse(args[++i]);
                    break;
                case "--content-version":
                    contentVersion = uint.Parse(args[++i]);
                    break;
                case "--allow-missing":
                    allowMissing = true;
                    break;
                default:
                    if (args[i].StartsWith('-'))
                    {
                        Console.Error.WriteLine($"subset: unknown arg '{args[i]}'");
                        return 2;
                    }
                    if (input != null)
                    {
                        Console.Error.WriteLine($"subset: unexpected positional '{args[i]}'");
                        return 2;
                    }
                    input = args[i];
                    break;
            }
        }

        if (input == null || keyFile == null || output == null)
        {
            Console.Error.WriteLine(
                "subset: usage: lrar subset <input.lrar> --keys <keyfile> --out <output.lrar> " +
                "[--zstd-level <n>] [--content-version <n>] [--allow-missing]");
            return 2;
        }

        // Hex keys, one per line, compared lowercase. Empty lines ignored.
        var requested = File.ReadAllLines(keyFile)
            .Select(l => l.Trim().ToLowerInvariant())
            .Where(l => l.Length > 0)
            .ToHashSet();

        if (requested.Count == 0)
        {
            Console.Error.WriteLine($"subset: key file '{keyFile}' contains no keys — " +
                                    $"an empty subset is almost certainly a mistake; " +
                                    $"refusing to write an empty archive.");
            return 2;
        }

        using var reader = AssetArchiveReader.Open(input);
        uint cv = contentVersion ?? reader.ContentVersion;
        // `subset` emits an Overlay archive. It's the intermediate form that seed's Update
        // step consumes along with a skeleton.
        var writer = new AssetArchiveWriter(output, zstdLevel, cv, ArchiveKind.Overlay);

        // Track matches as we walk reader.Keys. Afterwards, compute the difference between
        // the requested set and the matched set to report anything the caller asked for that
        // wasn't present, without needing a re-open or key-bytes-to-hex map.
        var matched = new HashSet<string>();
        foreach (var key in reader.Keys)
        {
            // Compares the encoded key bytes as lowercase hex, so the key file must use that same
            // encoding.
            var hex = Convert.ToHexStringLower(key.Encode());
            if (!requested.Contains(hex)) continue;
            matched.Add(hex);
            // Copies the stored blob bytes as they are, while the writer applies its own zstd
            // level to every blob it emits.
            writer.AddRawBlob(key, reader.GetBlob(key));
        }

        var missing = requested.Where(k => !matched.Contains(k)).OrderBy(k => k).ToList();
        // By default any missing key fails the run before anything is committed; only the first 20
        // are listed.
        if (missing.Count > 0 && !allowMissing)
        {
            Console.Error.WriteLine(
                $"subset: {missing.Count:N0} requested key(s) are not present in '{input}':");
            foreach (var m in missing.Take(20))
                Console.Error.WriteLine($"  {m}");
            if (missing.Count > 20)
                Console.Error.WriteLine($"  … and {missing.Count - 20:N0} more");
            Console.Error.WriteLine(
                "(pass --allow-missing to emit the found subset anyway.)");
            return 2;
        }

        // Reached only with --allow-missing; an empty result is still refused.
        if (matched.Count == 0)
        {
            Console.Error.WriteLine(
                $"subset: no requested key matched any entry in '{input}' " +
                $"— refusing to write an empty archive.");
            return 2;
        }

        // Nothing is written to the output until commit, so every early return above leaves no
        // archive behind.
        writer.CommitAsync().GetAwaiter().GetResult();

        Console.WriteLine(
            $"wrote {output}: {matched.Count:N0} keys " +
            $"(contentVersion {cv}, zstd level {zstdLevel})" +
            (missing.Count > 0 ? $"; {missing.Count:N0} requested key(s) missing (allowed)" : ""));

        return 0;
    }
}

/*
 * Builds one asset archive from a source tree by passing a single AssetArchiveWriter through each
 * asset compiler in a fixed order and logging what each one added. Compilers that check
 * conformance return their violations, which are gathered into one shared list. A run with any
 * violation returns 1 before the commit, and so does one where a compiler throws a read, parse or
 * IO error. Only a clean run creates the output directory and calls CommitAsync. Tile animations
 * are compiled here rather than in a separate compiler: background and foreground JSON sets are
 * turned into per-tile entries.
 */
using System.Text.Json;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Compiles an Assets tree into one archive: runs every compiler, prints what each added, and
/// commits only when no conformance violation was found (exit 0; 1 on violations or bad input).
/// </summary>
public static class ArchiveCompiler
{
    /// <summary>
    /// Returns a process exit code. sourceDir must exist, but a missing mapsDir or tile-animations
    /// dir only skips that part. log and warn default to the console, so callers pass them only to
    /// redirect output.
    /// </summary>
    public static int Run(
        string sourceDir, string mapsDir, string outputPath, int zstdLevel, uint contentVersion,
        Action<string>? log = null, bool requireTileFlags = true, Action<string>? warn = null,
        string? tileAnimationsDir = null)
    {
        log ??= Console.WriteLine;
        warn ??= m => Console.Error.WriteLine("warning: " + m);
        if (!Directory.Exists(sourceDir))
        {
            Console.Error.WriteLine($"compile: source dir '{sourceDir}' does not exist.");
            return 1;
        }

        // The writer is created up front, but CommitAsync is reached only after every compiler
        // returned and no violation was collected.
        var writer = new AssetArchiveWriter(outputPath, zstdLevel, contentVersion);
        // Violations from every compiler are gathered before deciding, so one run reports all of
        // them instead of stopping at the first.
        var violations = new List<ConformanceViolation>();
        try
        {
            log($"hud:              {HudCompiler.AddTo(writer, sourceDir)}");
            var (skills, spells, legends) = IconCompiler.AddTo(writer, sourceDir);
            log($"icons:            {skills} skill, {spells} spell, {legends} legend");
            log($"items:            {ItemSpriteCompiler.AddTo(writer, sourceDir)}");
            log($"dye table:        {DyeColorTableCompiler.AddTo(writer, DyeColorTableCompiler.TryLoad(sourceDir))}");
            var effects = EffectCompiler.AddTo(writer, sourceDir);
            violations.AddRange(effects.Violations);
            log($"effects:          {effects.Added}");
            var (fg, screenBlend) = ForegroundTileCompiler.AddTo(writer, sourceDir, requireTileFlags, warn);
            log($"foreground tiles: {fg} ({screenBlend} screen-blend)");
            if (Directory.Exists(mapsDir))
                log($"maps:             {MapCompiler.AddTo(writer, mapsDir)}");
            else
                warn($"maps dir '{mapsDir}' does not exist; no maps compiled.");
            // With no explicit directory, tile animations are read from a tile-animations folder
            // inside sourceDir.
            log($"tile animations:  {AddTileAnimations(writer, tileAnimationsDir ?? Path.Combine(sourceDir, "tile-animations"))}");
            var body = AislingBodyCompiler.AddTo(writer, sourceDir);
            violations.AddRange(body.Violations);
            log($"aisling body:     {body.Added}");
            var bodyAnim = AislingBodyAnimationCompiler.AddTo(writer, sourceDir);
            violations.AddRange(bodyAnim.Violations);
            log($"body animations:  {bodyAnim.Added}");
            var emotes = EmoteOverlayCompiler.AddTo(writer, sourceDir);
            violations.AddRange(emotes.Violations);
            log($"emote overlays:   {emotes.Added}");
            var gear = EquipmentCompiler.AddTo(writer, sourceDir);
            violations.AddRange(gear.Violations);
            log($"equipment:        {gear.SpriteAdded} sprites, {gear.AnimationAdded} animation frames");
        }
        catch (Exception e) when (e is InvalidDataException or JsonException or IOException)
        {
            // Only these three exception types become exit code 1; any other exception, such as an
            // OverflowException from AddTileAnimations, leaves Run unhandled.
            Console.Error.WriteLine($"compile: {e.Message}");
            return 1;
        }

        if (violations.Count > 0)
        {
            foreach (var v in violations) Console.Error.WriteLine(v);
            Console.Error.WriteLine($"compile: {violations.Count} conformance violation(s); no archive written.");
            return 1;
        }

        // GetFullPath gives a bare file name a parent directory too, so the output folder is
        // created even for relative paths.
        var outDir = Path.GetDirectoryName(Path.GetFullPath(outputPath));
        if (outDir is not null) Directory.CreateDirectory(outDir);
        // Run is synchronous, so it blocks on the commit; the entry and blob counts logged next
        // are only final after it.
        writer.CommitAsync().GetAwaiter().GetResult();
        log($"wrote {outputPath}: {writer.EntryCount} entries, {writer.DistinctBlobCount} blobs");
        return 0;
    }

    /// <summary>
    /// Tile animations from <c>background.json</c> / <c>foreground.json</c> (tile-anim v2 sets): every
    /// tile of a cycle is keyed to the whole cycle, so the client finds it from any frame.
    /// </summary>
    private static int AddTileAnimations(AssetArchiveWriter writer, string dir)
    {
        // Counts entries written, not animations. For example, a cycle with TileIds [5, 6, 5, 7]
        // writes one shared payload with frames [5, 6, 5, 7], and keys it under 5, 6 and 7, adding
        // 3.
        int added = 0;
        foreach (var (file, layer) in new[] { ("background.json", TileLayer.Background), ("foreground.json", TileLayer.Foreground) })
        {
            var path = Path.Combine(dir, file);
            // Either file may be absent; a folder with neither file adds 0.
            if (!File.Exists(path)) continue;
            foreach (var anim in TileAnimationJson.Deserialize(File.ReadAllText(path)).Animations)
            {
                // The checked casts throw OverflowException for a tile id outside 0..65535 or a
                // negative interval. Because every id passes this check first, the unchecked
                // (uint) cast below only ever sees in-range ids.
                var payload = new TileAnimationPayload(
                    anim.TileIds.Select(id => checked((ushort)id)).ToArray(), checked((uint)anim.IntervalMs));
                // Distinct stops a tile that repeats within a cycle from being added twice for the
                // same layer.
                foreach (var id in anim.TileIds.Distinct())
                {
                    writer.AddTileAnimation((uint)id, layer, payload);
                    added++;
                }
            }
        }
        return added;
    }
}

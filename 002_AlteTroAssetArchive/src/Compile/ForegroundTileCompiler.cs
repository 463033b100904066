using System.Text.Json;
using AlteTro.AssetArchive.Writer;
using AlteTro.Assets.WorkingFormat;

namespace AlteTro.AssetArchive.Compile;

// Adds `foreground:<itemId>` resources from source/tiles/foreground/<itemId>.png. Each file's width must
// be 28 (HPF_TILE_WIDTH). Ids in MapCompiler.IsForegroundSentinel(...) are skipped (menu markers in
// Lod.FgTileData).
//
// Screen-blend sidecar: source/tile-flags/foreground.json lists the screen-blend tile ids. A tile is
// screen-blend iff its id is listed there; every other tile compiles opaque.
public static class ForegroundTileCompiler
{
    /// <summary>
    /// Must match HPF_TILE_WIDTH; any other width throws during compile.
    /// </summary>
    internal const int TileWidth = 28;

    // requireTileFlags: a missing sidecar throws; otherwise it only warns and every tile compiles opaque.
    public static (int Added, int ScreenBlend) AddTo(
        AssetArchiveWriter writer, string sourceDir, bool requireTileFlags = true, Action<string>? warn = null)
    {
        var tiles = TileBucketLayout.Enumerate(Path.Combine(sourceDir, "tiles", "foreground"));

        // The sidecar is read only when at least one non-sentinel tile exists, so a tree holding
        // only sentinel ids never needs tile flags.
        var screenBlendIds = tiles.Any(t => !MapCompiler.IsForegroundSentinel(t.Id))
            ? LoadScreenBlendIds(sourceDir, requireTileFlags, warn)
            : new HashSet<int>();

        int added = 0, screenBlend = 0;
        // Runs tiles in parallel, so the counters are bumped with Interlocked and the writer is
        // called from several threads at once.
        ParallelHelpers.ForEachUnwrapped(tiles, tile =>
        {
            var (id, path) = tile;
            // Sentinel ids are menu markers rather than art and are never added or counted.
            if (MapCompiler.IsForegroundSentinel(id))
            {
                return;
            }

            var (width, height, rgba) = PngLoader.LoadRgba(path);
            if (width != TileWidth)
            {
                throw new InvalidDataException($"{path}: width {width} != expected {TileWidth} (HPF_TILE_WIDTH).");
            }

            // A listed id with no matching tile file has no effect; only tiles found on disk are
            // checked.
            var isScreenBlend = screenBlendIds.Contains(id);
            writer.AddForegroundTile((uint)id, new Format.RgbaImage(width, height, rgba), isScreenBlend);
            Interlocked.Increment(ref added);
            if (isScreenBlend)
            {
                Interlocked.Increment(ref screenBlend);
            }
        });
        return (added, screenBlend);
    }

    private static HashSet<int> LoadScreenBlendIds(string sourceDir, bool requireTileFlags, Action<string>? warn)
    {
        var path = Path.Combine(sourceDir, "tile-flags", "foreground.json");
        if (!File.Exists(path))
        {
            // With requireTileFlags set, a missing sidecar is fatal, because compiling opaque
            // would silently change how glow tiles render.
            if (requireTileFlags)
            {
                throw new InvalidDataException(
                    $"{path}: missing tile-flags/v1 sidecar, but the tree has foreground tiles to compile. Without it every "
                    + "foreground tile compiles opaque and glow structures render a black halo. Restore it with "
                    + "`git checkout -- Assets/tile-flags/` or re-run `metamorphosis extract`.");
            }

            warn?.Invoke($"foreground tile flags missing ({path}); compiling every foreground tile opaque. Glow "
                + "structures will render without their screen blend until the affected entries are healed from operator content.");
            return [];
        }

        // Duplicate ids in the sidecar collapse in the set.
        return [.. ForegroundTileFlagsJson.Deserialize(File.ReadAllText(path)).ScreenBlendTileIds];
    }
}

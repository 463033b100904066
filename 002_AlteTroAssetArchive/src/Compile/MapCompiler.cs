/*
 * Reads every lod<digits>.tem JSON map in mapsDir in parallel, checks its version and tile count,
 * narrows each tile's ids to 16 bits with foreground sentinels turned into 0, and adds the map to
 * the writer. Each map also gets lights and walls from an optional lod<id>.meta.json sidecar, read
 * by LoadLighting, which drops entries outside the map and parses torch colors through
 * ParseHexRgb. The added count is bumped with Interlocked because the per-file bodies run
 * concurrently.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.RegularExpressions;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;

namespace AlteTro.AssetArchive.Compile;

// Compiles each source lod*.tem -> map:<id>, plus the optional per-map map-lighting authoring
// sidecar source/maps/lod<id>.meta.json -> map-lighting:<id>. The sidecar is strictly optional:
// no sidecar = no lights and no walls.
public static class MapCompiler
{
    /// <summary>
    /// The glob lod*.tem also returns names like "lodx.tem"; this anchored pattern rejects them so
    /// they are skipped without error.
    /// </summary>
    private static readonly Regex MapFileRegex = new(@"^lod(\d+)\.tem$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    public static int AddTo(AssetArchiveWriter writer, string mapsDir)
    {
        // Unlike the other compilers there is no existence check here, so mapsDir must exist or
        // enumeration throws.
        var files = Directory.EnumerateFiles(mapsDir, "lod*.tem").ToArray();
        int added = 0;
        ParallelHelpers.ForEachUnwrapped(files, path =>
        {
            var fileName = Path.GetFileName(path);
            var match = MapFileRegex.Match(fileName);
            if (!match.Success)
            {
                return;
            }

            var mapId = uint.Parse(match.Groups[1].Value);
            TemFile doc;
            using (var stream = File.OpenRead(path))
            {
                doc = JsonSerializer.Deserialize<TemFile>(stream) ?? throw new InvalidDataException("Empty .tem: " + path);
            }

            // Versions 1 and 2 are both accepted and read through the same TemFile shape.
            if (doc.Version is not (1 or 2))
            {
                throw new InvalidDataException($"{path}: unsupported .tem version {doc.Version}; expected 1 or 2.");
            }

            var width = doc.Dimensions.Width;
            var height = doc.Dimensions.Height;
            // Guarantees each index i below fits in tiles; a 3x2 map must list exactly 6 tiles.
            if (doc.Tiles.Count != width * height)
            {
                throw new InvalidDataException($"{path}: declares {width}x{height} ({width * height} tiles) but contains {doc.Tiles.Count}.");
            }

            var tiles = new MapTile[width * height];
            for (var i = 0; i < doc.Tiles.Count; i++)
            {
                var t = doc.Tiles[i];
                tiles[i] = MapTile.Build(
                    NormalizeBackground(t.Background),
                    NormalizeForeground(t.LeftForeground),
                    NormalizeForeground(t.RightForeground),
                    t.Wall,
                    t.Transparent);
            }

            // Sidecar coordinates are checked against this map's declared width and height.
            var (lights, walls) = LoadLighting(mapsDir, mapId, width, height);
            writer.AddMap(mapId, new Format.Map(width, height, tiles, lights, walls));
            Interlocked.Increment(ref added);
        });
        return added;
    }

    private static ushort NormalizeBackground(int raw)
    {
        if (raw < 0 || raw > ushort.MaxValue)
        {
            throw new InvalidDataException($"Background id {raw} out of uint16 range.");
        }

        return (ushort)raw;
    }

    private static ushort NormalizeForeground(int raw)
    {
        if (raw < 0 || raw > ushort.MaxValue)
        {
            throw new InvalidDataException($"Foreground id {raw} out of uint16 range.");
        }

        // Lod.FgTileData sentinels (not tileset indices) map to 0 (none).
        if (IsForegroundSentinel(raw))
        {
            // For example a raw id of 10005 or 7 becomes 0, while 13 is kept as 13.
            return 0;
        }

        return (ushort)raw;
    }

    // 0..12 are Lod.FgTileData's "no tile here" ids; 10000..10012 is the draw-nothing sentinel group.
    // DO NOT raise the ceiling to accommodate unknown ids; eyeball those.
    public static bool IsForegroundSentinel(int id) => id is >= 0 and <= 12 or >= 10000 and <= 10012;

    private static (MapLight[], MapWall[]) LoadLighting(string mapsDir, uint mapId, int width, int height)
    {
        var metaPath = Path.Combine(mapsDir, $"lod{mapId}.meta.json");
        if (!File.Exists(metaPath))
        {
            // No sidecar means the map compiles with empty light and wall arrays.
            return ([], []);
        }

        MapMetaFile doc;
        using (var stream = File.OpenRead(metaPath))
        {
            doc = JsonSerializer.Deserialize<MapMetaFile>(stream)
                  ?? throw new InvalidDataException($"Empty map-lighting sidecar: {metaPath}");
        }

        var lights = new List<MapLight>(doc.Torches.Count);
        foreach (var torch in doc.Torches)
        {
            // Out-of-bounds torches are dropped silently instead of failing the build.
            if (!InBounds(torch.X, torch.Y, width, height))
            {
                continue;
            }

            // A missing or malformed color falls back to (255, 176, 96).
            var (r, g, b) = ParseHexRgb(torch.Color, 255, 176, 96);
            lights.Add(new MapLight((ushort)torch.X, (ushort)torch.Y, torch.RadiusTiles, r, g, b, torch.Intensity, torch.Flicker));
        }

        var walls = new List<MapWall>(doc.Walls.Count);
        foreach (var wall in doc.Walls)
        {
            // A wall is kept only if both endpoints lie inside the map.
            if (!InBounds(wall.A.X, wall.A.Y, width, height) || !InBounds(wall.B.X, wall.B.Y, width, height))
            {
                continue;
            }

            walls.Add(new MapWall((ushort)wall.A.X, (ushort)wall.A.Y, (ushort)wall.B.X, (ushort)wall.B.Y));
        }

        return (lights.ToArray(), walls.ToArray());
    }

    /// <summary>
    /// Upper bounds are exclusive: on a 10x10 map, x = 10 is out.
    /// </summary>
    private static bool InBounds(int x, int y, int width, int height) => x >= 0 && x < width && y >= 0 && y < height;

    // "#RRGGBB" (optional leading '#') -> opaque RGB; anything else -> the supplied fallback.
    private static (byte R, byte G, byte B) ParseHexRgb(string? hex, byte fr, byte fg, byte fb)
    {
        if (string.IsNullOrWhiteSpace(hex))
        {
            return (fr, fg, fb);
        }

        var value = hex.Trim();
        if (value.StartsWith('#'))
        {
            // Only one leading '#' is removed, so "##FF8000" ends up with the fallback color.
            value = value[1..];
        }

        // "#FF8000" yields (255, 128, 0); a three-digit form such as "FFF" fails the length test
        // and takes the fallback.
        if (value.Length == 6
            && byte.TryParse(value[..2], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var r)
            && byte.TryParse(value[2..4], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var g)
            && byte.TryParse(value[4..], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var b))
        {
            return (r, g, b);
        }

        return (fr, fg, fb);
    }
}

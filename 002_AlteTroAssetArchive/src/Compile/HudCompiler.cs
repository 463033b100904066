using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Client.Core.Assets;

namespace AlteTro.AssetArchive.Compile;

// Adds HUD chrome art: `<sourceDir>/hud/<poseKey>/<element_slug>.png` where the directory name is the
// decimal form of a non-zero byte `PoseKey` and the file stem is a snake_case `HudElement` slug. The
// archive stores one bitmap per (element, poseKey).
public static class HudCompiler
{
    // snake_case slug <-> HudElement, derived from the PascalCase enum once. The slug is the source
    // file stem; a file is accepted only if its stem is a known element, and the error names every
    // valid slug.
    private static readonly IReadOnlyDictionary<string, HudElement> BySlug =
        Enum.GetValues<HudElement>().ToDictionary(e => PascalToSnake(e.ToString()), e => e);

    /// <summary>
    /// Returns the number of bitmaps added; a missing hud directory yields 0.
    /// </summary>
    public static int AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var hudDir = Path.Combine(sourceDir, "hud");
        if (!Directory.Exists(hudDir))
        {
            return 0;
        }

        int added = 0;
        foreach (var poseKeyDir in Directory.EnumerateDirectories(hudDir))
        {
            // Directories that are not a byte, or are 0, are skipped; for example "300" and "0"
            // are both ignored.
            if (!byte.TryParse(Path.GetFileName(poseKeyDir), out var poseKey) || poseKey == 0)
            {
                continue;
            }

            foreach (var file in Directory.EnumerateFiles(poseKeyDir, "*.png"))
            {
                // Unlike the directory filter, an unknown file stem is fatal rather than skipped.
                if (ParseSlug(Path.GetFileNameWithoutExtension(file)) is not { } element)
                {
                    throw new InvalidDataException(
                        $"{file}: '{Path.GetFileNameWithoutExtension(file)}' is not a known HudElement slug. " +
                        $"Valid slugs: {string.Join(", ", AllSlugs())}.");
                }

                var (width, height, rgba) = PngLoader.LoadRgba(file);
                writer.AddHud(element, poseKey, new RgbaImage(width, height, rgba));
                added++;
            }
        }

        return added;
    }

    internal static HudElement? ParseSlug(string stem) => BySlug.TryGetValue(stem, out var element) ? element : null;

    internal static IEnumerable<string> AllSlugs() => BySlug.Keys;

    /// <summary>
    /// Inserts '_' before each uppercase letter after the first and lowercases everything; for
    /// example "HealthBar" becomes "health_bar". Runs of capitals split per letter.
    /// </summary>
    internal static string PascalToSnake(string pascal) =>
        string.Concat(pascal.Select((c, i) => i > 0 && char.IsUpper(c) ? "_" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));
}

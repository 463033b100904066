/*
 * Loads PNG icon art from three fixed subfolders of icons and hands each image to a writer method
 * chosen per folder, returning one count per icon type. AddTo pairs each subfolder with its writer
 * method; AddIconDir walks that one folder, keeps only files whose name passes ParseIconId, and
 * wraps the pixels as a sprite at offset (0, 0). A missing icons root or subfolder contributes
 * zero rather than failing.
 */
using System.Text.RegularExpressions;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;

namespace AlteTro.AssetArchive.Compile;

// Adds skill/spell/legend icon art: <sourceDir>/icons/<type>/<id>.png where <type> is
// skill001 / spell001 / legends and <id> is the 4+-digit surface number. Every icon is an
// AnchoredSprite anchored at the origin (0, 0); the width/height are the image's real dimensions.
public static class IconCompiler
{
    /// <summary>
    /// Case-insensitive and anchored, so "0042.png" and "0042.PNG" yield 42, while "42.png" (three
    /// digits short) or "0042_a.png" do not match.
    /// </summary>
    private static readonly Regex IconFileRegex = new(@"^(\d{4,})\.png$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    internal static int? ParseIconId(string fileName)
    {
        var match = IconFileRegex.Match(fileName);
        return match.Success ? int.Parse(match.Groups[1].Value) : null;
    }

    public static (int Skills, int Spells, int Legends) AddTo(AssetArchiveWriter writer, string sourceDir)
    {
        var iconRoot = Path.Combine(sourceDir, "icons");
        if (!Directory.Exists(iconRoot))
        {
            return (0, 0, 0);
        }

        var skills = AddIconDir(Path.Combine(iconRoot, "skill001"), writer.AddSkillIcon);
        var spells = AddIconDir(Path.Combine(iconRoot, "spell001"), writer.AddSpellIcon);
        var legends = AddIconDir(Path.Combine(iconRoot, "legends"), writer.AddLegendIcon);
        return (skills, spells, legends);
    }

    private static int AddIconDir(string dir, Action<uint, AnchoredSprite> add)
    {
        if (!Directory.Exists(dir))
        {
            return 0;
        }

        int added = 0;
        foreach (var path in Directory.EnumerateFiles(dir, "*.png"))
        {
            var id = ParseIconId(Path.GetFileName(path));
            // Non-matching PNGs are skipped silently and are not counted.
            if (id is not { } iconId)
            {
                continue;
            }

            var (width, height, rgba) = PngLoader.LoadRgba(path);
            // The regex admits digits only, so iconId is never negative and the cast to uint keeps
            // its value.
            add((uint)iconId, new AnchoredSprite(width, height, 0, 0, rgba));
            added++;
        }

        return added;
    }
}

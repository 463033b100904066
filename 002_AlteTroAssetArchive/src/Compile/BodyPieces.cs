/*
 * Locates aisling body piece directories, which are laid out as body/<numeric id>/<male|female>.
 * PieceDir builds the path for a single piece and sex. Enumerate walks the body folder and yields
 * only the piece and sex pairs whose directory exists. If the body folder is absent, Enumerate
 * yields nothing.
 */
using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Compile;

/// <summary>Aisling body pieces on disk: <c>&lt;sourceDir&gt;/body/&lt;pieceId&gt;/{male,female}/</c>.</summary>
internal static class BodyPieces
{
    public static string PieceDir(string sourceDir, Sex sex, uint pieceId) =>
        Path.Combine(sourceDir, "body", pieceId.ToString(), sex == Sex.Female ? "female" : "male");

    public static IEnumerable<(Sex Sex, uint PieceId, string Dir)> Enumerate(string sourceDir)
    {
        var root = Path.Combine(sourceDir, "body");
        if (!Directory.Exists(root)) yield break;
        foreach (var idDir in Directory.EnumerateDirectories(root))
        {
            // Folders whose names are not unsigned integers are ignored. The yielded Dir is
            // rebuilt from the parsed number, so a folder named 007 is looked up as body/7.
            if (!uint.TryParse(Path.GetFileName(idDir), out var pieceId)) continue;
            foreach (var sex in new[] { Sex.Male, Sex.Female })
            {
                var dir = PieceDir(sourceDir, sex, pieceId);
                if (Directory.Exists(dir)) yield return (sex, pieceId, dir);
            }
        }
    }
}

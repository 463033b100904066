namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// Finds tile art under a tile folder: every <c>&lt;id&gt;.png</c>, at the top level or in any bucket
/// sub-folder. A missing folder yields no tiles.
/// </summary>
internal static class TileBucketLayout
{
    public static IReadOnlyList<(int Id, string Path)> Enumerate(string dir)
    {
        if (!Directory.Exists(dir)) return [];
        return Directory.EnumerateFiles(dir, "*.png", SearchOption.AllDirectories)
            .Select(p => (Ok: int.TryParse(System.IO.Path.GetFileNameWithoutExtension(p), out var id) && id >= 0, Id: id, Path: p))
            .Where(t => t.Ok)
            .Select(t => (t.Id, t.Path))
            .OrderBy(t => t.Id)
            .ToList();
    }
}

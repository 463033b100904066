using AlteTro.Launcher.Pipeline;

namespace AlteTro.Launcher.Services;

/// <summary>Deletes the game data the launcher downloaded into its cache, so the next prepare fetches it afresh.
/// Only the launcher's own files are touched.</summary>
public static class ContentRepair
{
    public sealed record Plan(IReadOnlyCollection<string> Targets, long TotalBytes);

    public sealed record Result(int Removed, long BytesReclaimed, IReadOnlyList<string> Failures);

    public static Plan Inspect(string cacheDir)
    {
        var targets = AssembledLaunchPipeline.CacheFileNames
            .Select(name => Path.Combine(cacheDir, name))
            .Where(File.Exists)
            .ToList();
        return new Plan(targets, targets.Sum(path => new FileInfo(path).Length));
    }

    public static Result Execute(Plan plan)
    {
        int removed = 0;
        long reclaimed = 0;
        var failures = new List<string>();
        foreach (var path in plan.Targets)
        {
            try
            {
                var length = File.Exists(path) ? new FileInfo(path).Length : 0;
                File.Delete(path);
                removed++;
                reclaimed += length;
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                failures.Add($"{Path.GetFileName(path)}: {ex.Message}");
            }
        }
        return new Result(removed, reclaimed, failures);
    }
}

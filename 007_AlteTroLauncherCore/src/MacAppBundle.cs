namespace AlteTro.Launcher.Core;

/// <summary>Finds the <c>.app</c> bundle a macOS launcher runs from.</summary>
public static class MacAppBundle
{
    public static bool IsBundled => RootFor(Environment.ProcessPath ?? "") is not null;

    /// <summary>The bundle root when <paramref name="processPath"/> sits in <c>X.app/Contents/MacOS/</c>, else null.</summary>
    public static string? RootFor(string processPath)
    {
        var macOs = Path.GetDirectoryName(processPath);
        var contents = Path.GetDirectoryName(macOs);
        var root = Path.GetDirectoryName(contents);
        return Path.GetFileName(macOs) == "MacOS" && Path.GetFileName(contents) == "Contents"
            && root is not null && root.EndsWith(".app", StringComparison.Ordinal)
            ? root
            : null;
    }
}

namespace AlteTro.ContentManifest;

/// <summary>
/// Names the files in the release stream the operator signs, so every tool and
/// the launcher that consume the same names can't drift.
/// </summary>
public static class ContentChannelPaths
{
    /// <summary>
    /// The release's signed description of itself.
    /// </summary>
    public const string ReleaseManifestFileName = "release-manifest.json";

    /// <summary>
    /// Both launcher-manifest.json and everything under launcher/new/ are addressed relative to
    /// this prefix; changing it breaks every consumer that still uses the old names.
    /// </summary>
    public const string LauncherPrefix = "launcher/";

    /// <summary>
    /// A legacy fixed-path pointer to the newest launcher.
    /// </summary>
    public const string LauncherManifestFileName = "launcher-manifest.json";

    /// <summary>
    /// Where the newest launcher's own update feed is staged.
    /// </summary>
    public const string LauncherBinaryPrefix = "launcher/new/";
}

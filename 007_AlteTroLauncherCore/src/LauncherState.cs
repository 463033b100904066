using AlteTro.AccountTokens;

namespace AlteTro.Launcher.Core;

/// <summary>The per-user root that holds the downloaded client and content, and a bundled launcher's settings.</summary>
public static class LauncherState
{
    /// <summary>The same per-user data folder as the stored sign-in, so one folder holds all launcher state.</summary>
    public static string Root => AccountTokenPaths.DataDirectory;
}

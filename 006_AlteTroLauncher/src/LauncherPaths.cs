/*
 * Names the content cache and client install folders under LauncherState.Root.
 */
using System.IO;
using AlteTro.Launcher.Core;

namespace AlteTro.Launcher;

public static class LauncherPaths
{
    public static string CacheDir => Path.Combine(LauncherState.Root, "content-cache");

    public static string ClientRoot => Path.Combine(LauncherState.Root, "client");
}

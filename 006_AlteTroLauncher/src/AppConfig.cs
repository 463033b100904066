/*
 * Builds every service and content URL from the hostnames in LauncherEnv.Server, and gives the
 * launcher's version and fixed culture.
 */
using System.Globalization;
using System.Reflection;

namespace AlteTro.Launcher;

public static class AppConfig
{
    public static string ServiceApiBaseUrl =>
        LauncherEnv.Server.ApiHostname == "localhost"
            ? "http://localhost:3000"
            : "https://" + LauncherEnv.Server.ApiHostname;

    public static string ServiceApiHealthUrl => ServiceApiBaseUrl.TrimEnd('/') + "/healthz/check";

    /// <summary>
    /// Unlike the API base, a localhost content host gets plain http with no port added.
    /// </summary>
    private static string BaseUrlFor(string hostname) =>
        (hostname == "localhost" ? "http" : "https") + "://" + hostname;

    public static string ContentBaseUrl => BaseUrlFor(LauncherEnv.Server.ContentHostname);

    public static string NewsFeedUrl => ContentBaseUrl.TrimEnd('/') + "/news/news.json";

    public static string ReleaseManifestUrl => ContentBaseUrl.TrimEnd('/') + "/release-manifest.json";

    public static string LauncherManifestUrl => ContentBaseUrl.TrimEnd('/') + "/launcher/launcher-manifest.json";

    /// <summary>The account service's token endpoints (see <see cref="Utilities.Token"/>).</summary>
    public static string TokenRefreshUrl => ServiceApiBaseUrl.TrimEnd('/') + "/auth/token";

    /// <summary>
    /// Revoke and revoke-all share the API base with the refresh endpoint, so all three follow the
    /// same localhost switch.
    /// </summary>
    public static string TokenRevokeUrl => ServiceApiBaseUrl.TrimEnd('/') + "/auth/revoke";

    public static string TokenRevokeAllUrl => ServiceApiBaseUrl.TrimEnd('/') + "/auth/revoke-all";

    /// <summary>"v" + the csproj Version, e.g. "v3.3.0".</summary>
    public static string LauncherVersion { get; } = "v" + (typeof(AppConfig).Assembly
        .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0] ?? "0.0.0");

    /// <summary>
    /// The false argument turns off user overrides, so formatting is the same on every machine.
    /// </summary>
    public static CultureInfo Culture { get; } = CultureInfo.GetCultureInfo("en-US", false);
}

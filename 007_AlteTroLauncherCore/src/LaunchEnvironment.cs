namespace AlteTro.Launcher.Core;

/// <summary>
/// Selection of the environment variables a launched Legends client is handed.
/// </summary>
/// <remarks>
/// The archive path is always handed over; the refresh-token path and the API base
/// URL only when the token file exists and a base URL is known.
/// </remarks>
public static class LaunchEnvironment
{
    /// <summary>The client↔launcher contract: the capabilities handed to the game.</summary>
    public const string ArchivePathVar = "LR_ARCHIVE_PATH";

    /// <summary>
    /// Never set by Build; listed in MustNotInherit so a value in the launcher's own environment is
    /// not passed on to the client.
    /// </summary>
    public const string OverlayArchivePathVar = "LR_OVERLAY_ARCHIVE_PATH";

    public const string RefreshTokenPathVar = "LR_LAUNCHER_REFRESH_PATH";

    public const string ApiBaseUrlVar = "LR_API_BASE_URL";

    /// <summary>
    /// Not set by Build and not in MustNotInherit.
    /// </summary>
    public const string DisableTlsVar = "LR_DISABLE_TLS";

    /// <summary>Variables the launched client must not inherit from the launcher's own environment.</summary>
    public static readonly IReadOnlyList<string> MustNotInherit =
    [
        OverlayArchivePathVar,
    ];

    public static Dictionary<string, string> Build(
        string contentLrarPath,
        string refreshTokenPath,
        string apiBaseUrl)
    {
        var environment = new Dictionary<string, string>
        {
            [ArchivePathVar] = contentLrarPath,
        };
        // Both are set together or neither: a token path without a base URL gives the client
        // nothing to refresh against.
        if (File.Exists(refreshTokenPath) && !string.IsNullOrWhiteSpace(apiBaseUrl))
        {
            environment[RefreshTokenPathVar] = refreshTokenPath;
            environment[ApiBaseUrlVar] = apiBaseUrl;
        }
        return environment;
    }
}

using AlteTro.Launcher.Core;

namespace AlteTro.Launcher.Services;

/// <summary>The launcher call sites a player-facing failure can come from; the code leads the error reference.</summary>
public static class ErrorSites
{
    public static readonly ErrorCode StartupServiceUnreachable = new("ST1");
    public static readonly ErrorCode StartupSessionExpired = new("ST2");
    public static readonly ErrorCode StartupUnexpected = new("ST3");
    public static readonly ErrorCode SignInProfileFailed = new("SI1");
    public static readonly ErrorCode SignInProtectedDirectory = new("SI2");
    public static readonly ErrorCode SignInStatusCheckFailed = new("SI3");
    public static readonly ErrorCode SignOutNotConfirmed = new("SO1");
    public static readonly ErrorCode ContentPrepareFailed = new("PR1");
    public static readonly ErrorCode LaunchNotResolvable = new("LA1");
    public static readonly ErrorCode LaunchExecutableMissing = new("LA2");
    public static readonly ErrorCode LaunchProcessFailed = new("LA3");
}

/*
 * Maps each failure kind to the headline and guidance a player is shown. For builds a new
 * FailureMessage from a switch on the kind, and HeadlineFor and GuidanceFor each call For and keep
 * one of its two fields. Every listed kind has both texts except Unexpected, whose guidance is
 * empty. Any other value throws ArgumentOutOfRangeException.
 */
using System;

namespace AlteTro.Launcher.Core;

/// <summary>
/// Turns a <see cref="FailureKind"/> into the words a player sees.
///
/// Keying on the kind rather than on <c>FailureClassifier</c> output is
/// deliberate: this decides what is *shown*, not how a failure is *graded*.
/// </summary>
public static class FailureCopy
{
    /// <summary>
    /// The discard arm catches values cast from integers that match no listed member. For example,
    /// (FailureKind)999 throws here instead of producing blank text.
    /// </summary>
    public static FailureMessage For(FailureKind kind) => kind switch
    {
        FailureKind.ServerUnavailable => new(
            "Couldn't reach the Legends server.",
            "It may be down for maintenance. Try again in a few minutes."),
        FailureKind.NoConnection => new(
            "Couldn't reach the internet.",
            "Check your network connection and try again."),
        FailureKind.InstallDamaged => new(
            "Some game files didn't download correctly.",
            "Restart the launcher to download them again. If that doesn't fix it, open Settings and use \"Repair game files\"."),
        FailureKind.DiskFull => new(
            "The launcher ran out of room while saving game files.",
            "Free up some disk space and try again."),
        FailureKind.FilesInUse => new(
            "Another program is using the game files.",
            "Close the game and any other launcher window, then try again."),
        FailureKind.PermissionDenied => new(
            "The launcher isn't allowed to save files where it's installed.",
            "Move the launcher to your Documents folder, or run it as an administrator."),
        FailureKind.SessionExpired => new(
            "You've been signed out.",
            "Restart the launcher and sign in again."),
        FailureKind.SignOutIncomplete => new(
            "You're signed out here, but we couldn't reach the server to end the session.",
            "It expires on its own within 30 days. To end it now, sign in again and use " +
            "\"Sign out on all devices\" in Settings."),
        FailureKind.ContentNotReady => new(
            "The game isn't ready to start yet.",
            "Setup is still running — wait for it to finish, then press Play."),
        FailureKind.Unexpected => new("Something went wrong.", string.Empty),
        _ => throw new ArgumentOutOfRangeException(nameof(kind), kind, "unhandled failure kind"),
    };

    /// <summary>
    /// Builds the full message and drops the guidance, so an unknown kind throws here just as it
    /// does in For.
    /// </summary>
    public static string HeadlineFor(FailureKind kind) => For(kind).Headline;

    /// <summary>
    /// Returns string.Empty for Unexpected, so a caller gets an empty line rather than null.
    /// </summary>
    public static string GuidanceFor(FailureKind kind) => For(kind).Guidance;
}

using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Decides whether a disconnect is worth attempting a session resume.
///
/// Pure logic, no transport: the caller observes a dropped connection (or a
/// Disconnected event), supplies the reason it recorded, and asks this policy
/// whether to reconnect and send a ResumeSession.
///
/// Two separate decisions, kept separate because they have different failure
/// modes:
///
///   * Does the server still hold this session? (the reconnect window)
///   * Is this reason one where a resume can succeed at all? (only a
///     transient reason)
/// </summary>
public static class ReconnectPolicy
{
    /// <summary>How long after a disconnect a resume is still attempted.</summary>
    public static readonly TimeSpan DefaultTtl = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Disconnect reasons under which a session is worth resuming — the
    /// TRANSIENT set. Any other reason means the server closed on purpose and
    /// discarded the session, no matter the window.
    /// </summary>
    public static readonly IReadOnlySet<string> TransientReasons = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "ping_timeout",
        "read_error",
        "frame_too_large",
        "eof",
    };

    /// <summary>
    /// Whether to attempt a resume for the given disconnect.
    /// </summary>
    public static bool ShouldAttemptResume(
        string? disconnectReason,
        string? resumeToken,
        DateTimeOffset disconnectedAt,
        DateTimeOffset now,
        TimeSpan? ttl = null)
    {
        // Checks run cheapest and most decisive first; each failing check ends the decision with
        // no resume.
        if (string.IsNullOrEmpty(resumeToken))
            return false; // no session to resume — a fresh login is the only option

        if (string.IsNullOrEmpty(disconnectReason))
            return false; // without a recorded reason the drop is not known to be transient

        // The set ignores case, so "EOF" matches "eof".
        if (!TransientReasons.Contains(disconnectReason))
            return false; // the server closed on purpose — it discarded the session

        var elapsed = now - disconnectedAt;
        // A disconnect time in the future is refused rather than treated as zero elapsed.
        if (elapsed < TimeSpan.Zero)
            return false; // clock skew or a bug; don't act on it

        // The window is exclusive: at exactly 60 seconds elapsed, no resume is attempted.
        return elapsed < (ttl ?? DefaultTtl);
    }
}

using System.Net.Http.Headers;
using System.Text.Json;
using AlteTro.AccountTokens;
using AlteTro.ContentManifest;

namespace AlteTro.Launcher.Core;

/// <summary>Tiered check outcome. *Pass* clears the launcher; *Warn* is clear but merits a banner; *Fail* blocks Play.</summary>
public enum CheckStatus { Pass, Warn, Fail }

/// <summary>A check outcome failure category the caller may fork on.</summary>
public enum FailureKind
{
    /// <summary>The content server is unavailable, or a required object cannot be fetched.</summary>
    ServerUnavailable,

    /// <summary>There is no network connection.</summary>
    NoConnection,

    /// <summary>The installed files are damaged.</summary>
    InstallDamaged,

    /// <summary>The disk has no room left.</summary>
    DiskFull,

    /// <summary>Files are held open by another process.</summary>
    FilesInUse,

    /// <summary>Access to a file or folder was denied.</summary>
    PermissionDenied,

    /// <summary>The account session could not be resumed or renewed — needs sign-in.</summary>
    SessionExpired,

    /// <summary>Server-side sign-out completed but a token file could not be removed.</summary>
    SignOutIncomplete,

    /// <summary>The content is not ready yet.</summary>
    ContentNotReady,

    /// <summary>Anything else the code does not yet classify.</summary>
    Unexpected,
}

/// <summary>A check outcome failure carrying a <see cref="FailureKind"/>.</summary>
public interface IClassifiedFailure
{
    /// <summary>
    /// Lets a caller switch on the failure category without matching concrete exception types.
    /// Unexpected covers anything unclassified.
    /// </summary>
    FailureKind Kind { get; }
}

/// <summary>
/// Which independent leg a leg-aware progress report belongs to. A connected flow — the live
/// install, where the client and the content are unrelated updates that merely share a show — is
/// presented as one status with two transfers tracked separately; conflating their file lists lost
/// which leg a failure belonged to.
/// </summary>
public enum UpdateLeg
{
    /// <summary>The redistributed launcher leg.</summary>
    Client,

    /// <summary>The game-content leg.</summary>
    Content,
}

/// <summary>
/// The baseline phase vocabulary for leg-aware progress. Universal launcher-core names — a host
/// owns its own phase *ordering* (the asset reader's checking → reuse → verify → download →
/// finalize walk, the win64 launcher's payload-first order, a plain core's client → content →
/// finalize walk); this is the shared floor a host speaks when a specific one is not worth minting.
/// A host that found it worth minting — Legends' <c>client-verify</c> and self-update phases — adds
/// its own phases on top, which is why this list is not a closed vocabulary.
/// </summary>
public static class UpdatePhases
{
    /// <summary>Deciding the pass — resolving the pointer, fetching the manifest, discovering what is installed.</summary>
    public const string Checking = "checking";

    /// <summary>Fetching the redistributed launcher leg.</summary>
    public const string Client = "client";

    /// <summary>Hashing local client binaries against the manifest rather than trusting what the bootstrapper left beside them.</summary>
    public const string ClientVerify = "client-verify";

    /// <summary>Reusing content already safely installed.</summary>
    public const string Reuse = "reuse";

    /// <summary>Fetching verified game content.</summary>
    public const string Download = "download";

    /// <summary>Committing the pass — recording its marker, then retiring the pack it superseded and set aside for rollback.</summary>
    public const string Finalize = "finalize";

    /// <summary>Persisting tracking state before launch.</summary>
    public const string Flush = "flush";

    /// <summary>Handing a staged launcher update to the relaunchable path.</summary>
    public const string SelfUpdate = "self-update";

    /// <summary>Up to date; play is possible.</summary>
    public const string Ready = "ready";
}

/// <summary>
/// The narrow progress-reporting Core seam. A UI, headless, or .NET game host supplies
/// implementations; Core only announces meaningful state changes and coarse progress through this
/// seam — no UI toolkit references reach Core.
///
/// <para>
/// The two legs report separately and the reporter knows when each one ends: <see cref="LegComplete"/>
/// is the normal close of its section, so no host has to infer a leg's transfer was complete from a
/// phase string moving on. A leg whose sequence is abandoned partway through leaves its last
/// completed phase as its final status — that is how a host tells a partial update from a full one.
/// </para>
/// </summary>
public interface ILegAwareProgressReporter : IProgressReporter
{
    /// <summary>The host entered a named phase of a leg.</summary>
    void LegPhase(UpdateLeg leg, string phase);

    /// <summary>
    /// Transferred bytes across a leg, phase-labelled so an aggregate bar is explained rather than
    /// flickering: the verify walk's pre-pass, the reuse decision, and the download all drive one
    /// bar, and only a phase-aware reporter can tell those movements apart.
    ///
    /// A reporter that tracks no transfer may treat this as a no-op. An aggregate byte figure is
    /// deliberately not a fraction in this interface — see <see cref="IProgressReporter.Progress"/>
    /// for why the host derives that.
    /// </summary>
    void LegProgress(UpdateLeg leg, string phase, long completed, long total);

    /// <summary>The detail line for the file in flight within a leg.</summary>
    void LegDetail(UpdateLeg leg, string detail);

    /// <summary>The leg's section closed normally.</summary>
    void LegComplete(UpdateLeg leg);
}

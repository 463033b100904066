namespace AlteTro.Launcher.Core;

/// <summary>
/// Where a launcher edition stages its update, and what is swapped on a fresh launch.
///
/// The full tray build is a macOS app bundle (`AlteTro.app/Contents/MacOS/...`). Swapping
/// only `AlteTro.Launcher.Gui` leaves the `.core.dylib` isolation shelf and resources beside
/// the new binary, and that shelf's code signature is what the hardened runtime verifies — a drifted
/// reader, a torn copy, or one resigned to a different team id is <c>SIGKILL (Code Signature
/// Invalid)</c>. So a bundled install stages and swaps the whole bundle as one unit. Windows and the
/// bare terminal build are a single executable and keep the executable swap.
///
/// Both editions read and write the same location, because the relaunch has to find what the apply
/// staged — and a GUI per-mount path against a headless root path (or the reverse) is exactly an
/// applied update that never relaunches.
/// </summary>
public sealed class UpdateTarget
{
    /// <summary>File-edition suffix for the staged executable.</summary>
    public const string StagedSuffix = ".new";

    /// <summary>File-edition suffix for the executable set aside for rollback.</summary>
    public const string SupersededSuffix = ".old";

    /// <summary>Suffix for a half-received staged file.</summary>
    private const string PartialSuffix = ".part";

    /// <summary>Suffix for the update-failed marker beside the install.</summary>
    private const string MarkerSuffix = ".update-failed";

    /// <summary>
    /// The install unit itself: the bundle root for a bundled target, otherwise the same string as
    /// ExecutablePath.
    /// </summary>
    public string Path { get; }

    /// <summary>True when the target is a `.app` bundle that stages and swaps as one unit.</summary>
    public bool Bundle { get; }

    /// <summary>The binary inside the target — what is launched and what is recorded as the pid.</summary>
    public string ExecutablePath { get; }

    /// <summary>The staged copy awaiting the restart swap.</summary>
    public string StagedPath { get; }

    /// <summary>Where the running version waits for a rollback.</summary>
    public string SupersededPath { get; }

    /// <summary>A half-received staged file, which must never become the staged update.</summary>
    public string PartialPath { get; }

    /// <summary>The update-failed marker.</summary>
    public string MarkerPath { get; }

    /// <summary>
    /// Private so every target comes from Raw or Bundled, which keep the staged, superseded,
    /// partial and marker paths consistent with Path.
    /// </summary>
    private UpdateTarget(string path, bool bundle, string executablePath, string stagedPath,
                         string supersededPath, string partialPath, string markerPath)
    {
        // Stored as given; no path here is normalised or checked for existence.
        Path = path; Bundle = bundle; ExecutablePath = executablePath;
        StagedPath = stagedPath; SupersededPath = supersededPath; PartialPath = partialPath;
        MarkerPath = markerPath;
    }

    /// <summary>
    /// The target for a running process, found by walking up from its real path: inside an `.app`
    /// bundle swap the bundle, otherwise the bare executable. The probe is the process's own path,
    /// not a build flag, so it cannot disagree with where the binary actually is.
    /// </summary>
    public static UpdateTarget For(string processPath)
    {
        // A null root means no enclosing bundle was found, so the process falls back to the
        // single-executable swap.
        var root = MacAppBundle.RootFor(processPath);
        return root is null ? Raw(processPath) : Bundled(root, processPath);
    }

    /// <summary>Target for the executable swap: the Windows/terminal build.</summary>
    public static UpdateTarget Raw(string executablePath) => new(
        executablePath, bundle: false, executablePath,
        stagedPath: executablePath + StagedSuffix,
        supersededPath: executablePath + SupersededSuffix,
        partialPath: executablePath + StagedSuffix + PartialSuffix,
        markerPath: executablePath + MarkerSuffix);

    /// <summary>
    /// Target for the bundle swap. Staging uses hidden siblings — "`.AlteTro.new.app`" gets
    /// the quarantine xattr stripped and is ad-hoc signed, and a normal sibling would be enumerated
    /// by the launcher's per-mount discovery as if it were a second install.
    /// </summary>
    public static UpdateTarget Bundled(string bundleRoot, string executablePath)
    {
        // A bundle at a filesystem root has no parent to hold siblings, so this throws rather than
        // staging beside nothing.
        var parent = System.IO.Path.GetDirectoryName(bundleRoot)
            ?? throw new System.IO.IOException($"bundle '{bundleRoot}' has no parent directory.");
        var dirName = System.IO.Path.GetFileName(bundleRoot);
        // Ordinal and case-sensitive: "AlteTro.APP" keeps its full name as the stem. For
        // "/Applications/AlteTro.app" the stem is "AlteTro".
        var stem = dirName.EndsWith(".app", StringComparison.Ordinal)
            ? dirName[..^".app".Length]
            : dirName;

        // With parent "/Applications" and stem "AlteTro", Hidden(".new.app") is
        // "/Applications/.AlteTro.new.app". The leading dot keeps these siblings hidden.
        string Hidden(string suffix) => System.IO.Path.Combine(parent, "." + stem + suffix);

        // The superseded bundle is the one sibling not hidden: "/Applications/AlteTro.old.app".
        // The partial path names a zip, so a bundle arrives as an archive, not as a half-written
        // directory.
        return new UpdateTarget(
            bundleRoot, bundle: true, executablePath,
            stagedPath: Hidden(".new.app"),
            supersededPath: System.IO.Path.Combine(parent, stem + ".old.app"),
            partialPath: Hidden(".zip" + PartialSuffix),
            markerPath: Hidden(MarkerSuffix));
    }

    /// <summary>
    /// The content-manifest key that describes this install's audited launcher leg. The win-x64
    /// Windows build and an osx-arm64 build staged outside a `.app` are one executable each; inside
    /// a bundle the audited unit is the bundle.
    /// </summary>
    public static string ManifestKey(string rid, bool bundle) => bundle ? rid + ".app" : rid;

    /// <summary>
    /// For example, with rid "osx-arm64" a bundled install asks for "osx-arm64.app" and a bare one
    /// for "osx-arm64". Both editions must agree on this key, or the wrong leg is audited.
    /// </summary>
    public string ManifestKeyFor(string rid) => ManifestKey(rid, Bundle);
}

using System.IO.Compression;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using AlteTro.ContentManifest;

namespace AlteTro.Launcher.Core;

/// <summary>
/// Downloads the New client — a Godot build — for the host platform into
/// <c>{root}/client/</c>, verified, replacing whatever a prior run left.
///
/// Lock → download → verify → swap:
/// 1. wait out any other launcher's install of the same directory
///    (<see cref="InstallLock"/> — two flows racing the swap below corrupt it),
///    timing out rather than hanging forever on a lock nothing will release;
/// 2. download the platform build zip and verify its size and SHA-256 against
///    the signed manifest;
/// 3. extract the zip to a sibling staging dir, verify the declared executable
///    exists (catches a bad zip before the running client is disturbed);
/// 4. swap: existing <c>client/</c> → a backup sibling, then <c>staging/</c> →
///    <c>client/</c>. The remembered version lives outside both directories, so a
///    failed swap is recoverable by the next run; the backup is removed last.
///    Windows/AV contention on the filesystem steps is retried briefly.
///
/// Idempotent: a remembered version beside an existing client skips the
/// download entirely.
/// </summary>
public static class GodotClientDownloader
{
    /// <summary>
    /// Progress fires at most once per 4 MiB written, e.g. a 100 MiB zip yields about 25 reports
    /// plus the final one.
    /// </summary>
    private const long ProgressReportIntervalBytes = 4 * 1024 * 1024;

    /// <summary>Longest another launcher is expected to hold the install.</summary>
    private static readonly TimeSpan InstallClaimTimeout = TimeSpan.FromMinutes(30);

    /// <summary>
    /// Swap attempts before a retryable lock failure is treated as real. Only
    /// ever reached on the sharing-violation branch, so the 30-minute budget
    /// above is not involved.
    /// </summary>
    internal const int SwapAttempts = 8;

    /// <summary>Backoff ceiling between swap attempts (the schedule is 150 ms doubling, capped rather than jittered).</summary>
    private static readonly TimeSpan MaxSwapRetryDelay = TimeSpan.FromSeconds(3);

    /// <returns>
    /// Absolute path to the client executable, ready to launch — the New
    /// client is a bare binary, so this is the whole launch handoff.
    /// </returns>
    public static async Task<string> EnsureClientAsync(
        HttpClient http,
        ReleaseClient client,
        string clientRoot,
        IProgressReporter reporter,
        CancellationToken ct = default)
    {
        // Created before the lock, which itself lives inside this directory.
        Directory.CreateDirectory(clientRoot);

        // Everything below reads and replaces one directory (and the download
        // zip), and none of it is safe against a second instance doing the same.
        // The claim is released however this method leaves.
        using var claim = await InstallLock.AcquireAsync(
            clientRoot, InstallClaimTimeout, reporter, ct).ConfigureAwait(false);

        // Platform resolution up front, on the already-verified manifest, so an
        // unsupported OS fails before any network I/O.
        var rid = ResolveRid();
        // Keys are the strings ResolveRid returns; a manifest spelling them differently fails here
        // even on a supported OS.
        if (!client.Platforms.TryGetValue(rid, out var platform))
        {
            throw new ContentPreparationException(
                $"release manifest has no client build for platform '{rid}'. " +
                $"Available: {string.Join(", ", client.Platforms.Keys)}.",
                FailureKind.Unexpected);
        }
        // Signed manifests pin a real, positive archive length; ≤ 0 is
        // structurally invalid.
        if (platform.Size <= 0)
        {
            throw new ContentPreparationException(
                $"release manifest client platform '{rid}' has no usable size " +
                $"({platform.Size}).",
                FailureKind.InstallDamaged);
        }

        // Directory names here must match the repair check below; renaming one strands a
        // half-swapped install from a previous run.
        var clientDir = Path.Combine(clientRoot, "client");
        var exePath = ResolveExecutable(clientDir, platform.Executable);
        var markerPath = Path.Combine(clientRoot, ".client-version.json");
        // Declared up front so a failed swap's repair below can reach it.
        var backupDir = Path.Combine(clientRoot, "client-old");

        // Only the case where client/ is gone but the backup survives; if both exist, the backup
        // is stale and is dropped later.
        if (!Directory.Exists(clientDir) && Directory.Exists(backupDir))
        {
            // A previous run's swap failed between moving the client aside
            // and moving the new one in: the installed client is in the
            // backup. Restore it before the up-to-date check, so a clean
            // re-run resumes instead of re-downloading the whole client.
            // Same contention-shaped retry as the steps it recovers.
            await SwapStepAsync("restore the previous client", () => Directory.Move(backupDir, clientDir),
                reporter, ct).ConfigureAwait(false);
        }

        // Both the marker and the executable are required, so a matching marker over a deleted or
        // partial client still re-downloads.
        if (IsCurrent(markerPath, client.Version) && File.Exists(exePath))
        {
            reporter.Info($"client up to date (v{client.Version}); skipping download.");
            return exePath;
        }

        reporter.Info($"downloading client v{client.Version}…");
        reporter.Phase("client");
        // The version in the name keeps a leftover zip from another version from being mistaken
        // for this one; FileMode.Create overwrites a same-version leftover.
        var zipPath = Path.Combine(clientRoot, $".client-{client.Version}.zip");
        await DownloadAsync(http, platform.Url, zipPath, platform.Size, reporter, ct)
            .ConfigureAwait(false);

        reporter.Phase("client-verify");
        var actual = await Sha256HexAsync(zipPath, ct).ConfigureAwait(false);
        if (!string.Equals(actual, platform.Sha256, StringComparison.OrdinalIgnoreCase))
        {
            // The bad zip is removed so the next run starts clean rather than finding a corrupt
            // archive.
            File.Delete(zipPath);
            throw new ContentPreparationException(
                $"client zip SHA-256 mismatch: got {actual}, expected {platform.Sha256}.",
                FailureKind.InstallDamaged);
        }

        reporter.Info("extracting client…");
        var staging = Path.Combine(clientRoot, "client-staging");
        await SwapStepAsync("clear the previous staging tree", () =>
            { if (Directory.Exists(staging)) Directory.Delete(staging, recursive: true); }, reporter, ct)
            .ConfigureAwait(false);
        Directory.CreateDirectory(staging);
        // Extraction into a fresh directory; leaving staging in place would make
        // ExtractToDirectory fail on existing files.
        ZipFile.ExtractToDirectory(zipPath, staging);
        File.Delete(zipPath);

        // Checked in staging, before the running client is moved, so a zip without the executable
        // leaves the installed client untouched.
        if (!File.Exists(ResolveExecutable(staging, platform.Executable)))
        {
            throw new ContentPreparationException(
                $"client zip did not contain the expected executable '{platform.Executable}'.",
                FailureKind.InstallDamaged);
        }

        // Swap: client/ → old sibling, staging/ → client/. Staging and backup
        // sit beside client/ (same volume, so each move is one rename,
        // effectively atomic) and the remembered version lives outside both,
        // so a failed swap leaves the repair above able to restore the
        // install instead of re-downloading it.
        await SwapStepAsync("drop previous backup", () =>
            { if (Directory.Exists(backupDir)) Directory.Delete(backupDir, recursive: true); }, reporter, ct)
            .ConfigureAwait(false);

        // The two renames are where antivirus scanning a freshly extracted tree
        // most often holds a sharing violation.
        await SwapStepAsync($"move installed client aside", () =>
            { if (Directory.Exists(clientDir)) Directory.Move(clientDir, backupDir); }, reporter, ct)
            .ConfigureAwait(false);
        await SwapStepAsync("move new client into place", () =>
            Directory.Move(staging, clientDir), reporter, ct).ConfigureAwait(false);
        // Written only after the new client is in place; a crash before this leaves no matching
        // marker and the next run re-downloads.
        WriteMarker(markerPath, client.Version, platform.Sha256);

        // Cleanup after success, not part of the transaction: the new client is
        // already active, so a leftover backup isn't a failure and shouldn't
        // be reported as one. A backup that resists the retries is removed by
        // the next run.
        await SwapStepAsync("drop backup", () =>
            { if (Directory.Exists(backupDir)) Directory.Delete(backupDir, recursive: true); },
            reporter, ct, bestEffort: true).ConfigureAwait(false);

        reporter.Info("client ready.");
        return exePath;
    }

    /// <summary>
    /// The manifest's executable is a path *inside* the installed client: it is
    /// joined, so a separator-bearing value is legitimate — nested executables are
    /// normal packaging — but a traversal must not make the launcher exec anything
    /// outside client/.
    /// </summary>
    private static string ResolveExecutable(string clientDir, string executable)
    {
        // Rooted paths are rejected outright because Path.Combine would discard clientDir for
        // them.
        if (string.IsNullOrWhiteSpace(executable) || Path.IsPathRooted(executable))
        {
            throw new ContentPreparationException(
                $"client manifest 'executable' must be a relative path (got '{executable}').",
                FailureKind.InstallDamaged);
        }

        var baseFull = Path.GetFullPath(clientDir);
        var full = Path.GetFullPath(Path.Combine(baseFull, executable));
        // The trailing separator stops a sibling such as "client-old" passing the prefix check for
        // "client".
        var baseDir = baseFull + Path.DirectorySeparatorChar;
        // Ordinal comparison; both sides come from GetFullPath on the same base, so casing
        // matches.
        if (!full.StartsWith(baseDir, StringComparison.Ordinal))
        {
            throw new ContentPreparationException(
                $"client manifest 'executable' escapes the client directory (got '{executable}').",
                FailureKind.InstallDamaged);
        }
        return full;
    }

    /// <summary>Maps the runtime's OS/architecture to the release platform keys: win-x64, linux-x64, osx-arm64, …</summary>
    public static string ResolveRid()
    {
        var arch = RuntimeInformation.OSArchitecture;
        if (OperatingSystem.IsWindows())
        {
            // Any Windows architecture other than Arm64 falls back to win-x64.
            return arch == Architecture.Arm64 ? "win-arm64" : "win-x64";
        }
        if (OperatingSystem.IsLinux())
        {
            // Linux always maps to x64 regardless of architecture.
            return "linux-x64";
        }
        if (OperatingSystem.IsMacOS())
        {
            return arch == Architecture.Arm64 ? "osx-arm64" : "osx-x64";
        }
        throw new ContentPreparationException(
            "unsupported OS for the New client.", FailureKind.Unexpected);
    }

    private static bool IsCurrent(string markerPath, string version)
    {
        if (!File.Exists(markerPath))
        {
            return false;
        }
        try
        {
            var marker = JsonSerializer.Deserialize<VersionMarker>(File.ReadAllText(markerPath));
            // Only the version is compared; the stored SHA-256 is not rechecked against the
            // manifest.
            return marker is not null && marker.Version == version;
        }
        catch
        {
            return false; // corrupt marker → re-download.
        }
    }

    private static void WriteMarker(string markerPath, string version, string sha256)
    {
        var json = JsonSerializer.Serialize(new VersionMarker(version, sha256));
        File.WriteAllText(markerPath, json);
    }

    /// <summary>
    /// Runs one filesystem step, retrying the lock-shaped failures another process
    /// holding the files open produces.
    /// </summary>
    /// <remarks>
    /// Only <see cref="FailureKind.FilesInUse"/> is retried — the classifier's own
    /// vocabulary for lock contention. Every other I/O or access failure fails on the
    /// first attempt, and an exhausted budget throws with the original exception still
    /// attached.
    /// </remarks>
    internal static async Task SwapStepAsync(
        string step,
        Action action,
        IProgressReporter reporter,
        CancellationToken ct,
        TimeSpan? initialDelay = null,
        bool bestEffort = false)
    {
        var delay = initialDelay ?? TimeSpan.FromMilliseconds(150);
        // No upper bound in the loop itself: the first catch's filter stops matching at attempt
        // SwapAttempts, so the last attempt falls to the second catch.
        for (var attempt = 1; ; attempt++)
        {
            ct.ThrowIfCancellationRequested();
            try
            {
                action();
                return;
            }
            catch (IOException ex) when (attempt < SwapAttempts
                && FailureClassifier.Classify(ex) == FailureKind.FilesInUse)
            {
                reporter.Info(
                    $"could not {step} (attempt {attempt}/{SwapAttempts}); "
                    + "something else has the files open — retrying…");
                await Task.Delay(delay, ct).ConfigureAwait(false);

                // Schedule from 150 ms: 150, 300, 600, 1200, 2400, then 3000 capped; seven waits
                // before the eighth, final attempt.
                delay = TimeSpan.FromTicks(Math.Min(delay.Ticks * 2, MaxSwapRetryDelay.Ticks));
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // With bestEffort, lock contention is still retried first; only the final failure
                // is downgraded to a message.
                if (bestEffort)
                {
                    // A leftover that serves nothing about the install — failing
                    // on it would read as a failure on a run that did everything it
                    // needed to. Reported, not swallowed, so it stays diagnosable.
                    reporter.Info($"could not {step}; continuing anyway ({ex.Message}).");
                    return;
                }

                var kind = FailureClassifier.Classify(ex);
                throw new ContentPreparationException(
                    $"could not {step}.", kind, ex);
            }
        }
    }

    /// <summary>
    /// Streams the url to destPath with periodic progress. Length vs the
    /// signed size is the cheap truncation check; the caller SHA-checks.
    /// </summary>
    private static async Task DownloadAsync(
        HttpClient http,
        string url,
        string destPath,
        long totalBytes,
        IProgressReporter reporter,
        CancellationToken ct)
    {
        using var resp = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, ct)
            .ConfigureAwait(false);
        resp.EnsureSuccessStatusCode();
        await using var src = await resp.Content.ReadAsStreamAsync(ct).ConfigureAwait(false);
        await using var dst = new FileStream(
            destPath, FileMode.Create, FileAccess.Write, FileShare.None);

        var buffer = new byte[81920];
        long copied = 0;
        long lastReported = 0;
        int read;
        while ((read = await src.ReadAsync(buffer, ct).ConfigureAwait(false)) > 0)
        {
            await dst.WriteAsync(buffer.AsMemory(0, read), ct).ConfigureAwait(false);
            copied += read;
            // Stops reading a response longer than the signed size instead of filling the disk
            // with it.
            if (copied > totalBytes)
            {
                break; // over-long: fall through to the size check's delete + typed reject.
            }
            if (copied - lastReported >= ProgressReportIntervalBytes)
            {
                lastReported = copied;
                reporter.Progress("client", copied, totalBytes);
            }
        }
        // Catches both a truncated stream and the over-long break above.
        if (copied != totalBytes)
        {
            // Closed before deleting because the stream holds the file with FileShare.None.
            dst.Close();
            File.Delete(destPath);
            throw new ContentPreparationException(
                $"client zip download does not match its signed size: got {copied} byte(s), " +
                $"expected {totalBytes}.",
                FailureKind.InstallDamaged);
        }
        reporter.Progress("client", totalBytes, totalBytes);
    }

    private static async Task<string> Sha256HexAsync(string path, CancellationToken ct)
    {
        await using var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
        var hash = await SHA256.HashDataAsync(fs, ct).ConfigureAwait(false);
        // Lowercase hex; the comparison with the manifest value ignores case anyway.
        return Convert.ToHexStringLower(hash);
    }

    /// <summary>The <c>.client-version.json</c> remembering which client we last installed.</summary>
    private sealed record VersionMarker(
        [property: JsonPropertyName("version")] string Version,
        [property: JsonPropertyName("sha256")] string Sha256);
}

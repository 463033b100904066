/*
 * Makes a release ready to launch and reports whether a newer one exists. PrepareAsync runs three
 * steps in order: load the verified manifest, ensure the client build, then sync the content
 * archive. It publishes their results together in _prepared, which ResolveLaunch and
 * UpdateAvailableAsync read. Each manifest load also raises a persisted watermark, the highest
 * release version seen so far, which is passed as the floor for the next verification. Content
 * sync runs under a cache lock. It reuses blobs from the installed archive, range-downloads the
 * rest and commits a new archive, unless the installed one already matches.
 */
using System.Net.Http;
using System.Security.Cryptography;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Sync;
using AlteTro.ContentManifest;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.Utilities;

namespace AlteTro.Launcher.Pipeline;

/// <summary>
/// Prepares a release: the signed release manifest (trusting only the operator keys of Launcher.Config.json,
/// never below the highest release accepted before), the client build, then the content archive, rebuilt from
/// the blobs already on disk plus byte ranges of the published archive and checked against its Merkle tree.
/// </summary>
public sealed class AssembledLaunchPipeline : ILaunchPipeline
{
    public const string ContentArchiveFileName = "content.lrar";

    /// <summary>Every file the pipeline keeps in the content cache (the archive and its half-built successor).</summary>
    public static readonly IReadOnlyList<string> CacheFileNames = [ContentArchiveFileName, ContentArchiveFileName + ".part"];

    private const string WatermarkFileName = "release-watermark";
    /// <summary>
    /// Bounds how long SyncContentAsync waits in InstallLock.AcquireAsync for the cache directory.
    /// </summary>
    private static readonly TimeSpan ContentClaimTimeout = TimeSpan.FromMinutes(30);

    private readonly string _manifestUrl;
    private readonly IReadOnlyList<byte[]> _trustedKeys;
    private readonly string _cacheDir;
    private readonly string _clientRoot;
    private readonly string _watermarkPath;
    /// <summary>
    /// Read and written from different calls, possibly on different threads. Replacing the whole
    /// immutable record keeps release, executable and archive consistent with each other.
    /// </summary>
    private volatile Prepared? _prepared;

    private sealed record Prepared(uint Release, string ExecutablePath, string ArchivePath);

    /// <summary>
    /// Takes its URL, keys and folders from the launcher's configuration and paths.
    /// </summary>
    public AssembledLaunchPipeline()
        : this(AppConfig.ReleaseManifestUrl, LauncherEnv.Server.ReleasePublicKeys, LauncherPaths.CacheDir,
            LauncherPaths.ClientRoot, LauncherState.Root)
    {
    }

    /// <param name="trustedKeys">Base64 DER SubjectPublicKeyInfo; one that does not decode trusts nothing.</param>
    public AssembledLaunchPipeline(string manifestUrl, IEnumerable<string> trustedKeys, string cacheDir, string clientRoot, string stateDir)
    {
        _manifestUrl = manifestUrl;
        // ToList decodes the keys once here instead of on every manifest load.
        _trustedKeys = trustedKeys.Select(key =>
        {
            try { return Convert.FromBase64String(key); }
            catch (FormatException) { return []; }
        }).ToList();
        _cacheDir = cacheDir;
        _clientRoot = clientRoot;
        // The watermark lives under stateDir, not the cache directory.
        _watermarkPath = Path.Combine(stateDir, WatermarkFileName);
    }

    public async Task PrepareAsync(LaunchProgress progress)
    {
        try
        {
            // A fresh HttpClient serves the whole prepare and is disposed when it ends.
            using var http = HttpClientFactory.Create();
            progress.Phase(UpdatePhases.Checking);
            var manifest = await LoadManifestAsync(http).ConfigureAwait(false);
            var exe = await GodotClientDownloader.EnsureClientAsync(http, manifest.Client, _clientRoot, progress).ConfigureAwait(false);
            var archive = await SyncContentAsync(http, manifest.Content, progress).ConfigureAwait(false);
            // Assigned only after manifest, client and content all succeeded.
            _prepared = new Prepared(manifest.ReleaseVersion, exe, archive);
            progress.Phase(UpdatePhases.Ready);
        }
        catch (Exception ex)
        {
            // What the last prepare left may be gone (a repair deletes it), so the update poll retries.
            _prepared = null;
            progress.Error("prepare failed: " + ex);
            // Failures are reported as non-terminal, wrapping the original exception.
            throw new LaunchPipelineException(PlayerFacingError.From(ex, ErrorSites.ContentPrepareFailed, terminal: false), ex);
        }
    }

    public async Task<bool> UpdateAvailableAsync()
    {
        using var http = HttpClientFactory.Create();
        var manifest = await LoadManifestAsync(http).ConfigureAwait(false);
        // Also true before any successful prepare, because null compared with a release number is
        // unequal.
        return _prepared?.Release != manifest.ReleaseVersion;
    }

    public LaunchSpec ResolveLaunch()
    {
        // Launching requires a completed prepare; otherwise it fails with ContentNotReady.
        var prepared = _prepared ?? throw new LaunchPipelineException(PlayerFacingError.Of(
            FailureKind.ContentNotReady, ErrorSites.LaunchNotResolvable, "no prepare has completed yet"));
        return new LaunchSpec(prepared.ExecutablePath,
            LaunchEnvironment.Build(prepared.ArchivePath, LauncherCredential.Default.FilePath, AppConfig.ServiceApiBaseUrl));
    }

    private async Task<ReleaseManifest> LoadManifestAsync(HttpClient http)
    {
        var json = await http.GetStringAsync(_manifestUrl).ConfigureAwait(false);
        // A missing or unparsable watermark gives floor 0. For example, a file holding 42 gives
        // floor 42; a verified manifest for 43 then rewrites it to 43, while 42 leaves it
        // unchanged.
        uint floor = File.Exists(_watermarkPath) && uint.TryParse(File.ReadAllText(_watermarkPath), out var mark) ? mark : 0;
        var manifest = ReleaseManifestLoader.LoadVerified(json, _trustedKeys, floor);
        // The watermark is only ever raised, never lowered.
        if (manifest.ReleaseVersion > floor)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_watermarkPath)!);
            File.WriteAllText(_watermarkPath, manifest.ReleaseVersion.ToString());
        }
        return manifest;
    }

    private async Task<string> SyncContentAsync(HttpClient http, ReleaseContent content, LaunchProgress progress)
    {
        // The claim stays held for the whole sync and is released when the method returns or
        // throws.
        using var claim = await InstallLock.AcquireAsync(_cacheDir, ContentClaimTimeout, progress).ConfigureAwait(false);
        var archivePath = Path.Combine(_cacheDir, ContentArchiveFileName);

        var skeletonBytes = await http.GetByteArrayAsync(content.SkeletonUrl).ConfigureAwait(false);
        // The hex comparison ignores case; a mismatch is classed as InstallDamaged.
        if (!Convert.ToHexString(SHA256.HashData(skeletonBytes)).Equals(content.SkeletonSha256, StringComparison.OrdinalIgnoreCase))
            throw new ContentPreparationException("content skeleton does not match the SHA-256 the release manifest pins.", FailureKind.InstallDamaged);
        var target = ArchiveSkeleton.FromBytes(skeletonBytes);

        using var installed = OpenInstalled(archivePath, progress);
        // Identical header bytes plus the expected file size count as up to date, so only the
        // skeleton was downloaded.
        if (installed is not null && installed.Skeleton.HeaderBytes.Span.SequenceEqual(target.HeaderBytes.Span)
            && new FileInfo(archivePath).Length == target.LrarFileSize)
        {
            progress.Info("content up to date.");
            return archivePath;
        }

        // With no readable installed archive, an empty inventory makes every blob part of the
        // missing set.
        var plan = ArchiveDiff.PlanUpdate(target, installed ?? (IBlobInventory)new CompositeBlobInventory());
        progress.Info($"content: reusing {plan.Reusable.Count} blob(s) ({SystemCheck.Human(plan.ReusableBytes)}), " +
            $"fetching {plan.Missing.Count} ({SystemCheck.Human(plan.MissingBytes)}).");
        await using (var builder = new IncrementalArchiveBuilder(archivePath, plan))
        {
            progress.Phase(UpdatePhases.Reuse);
            long reused = 0;
            foreach (var blob in plan.Reusable)
            {
                await builder.CopyReusableAsync(blob.BlobHash).ConfigureAwait(false);
                // reused is a running total, so progress reports cumulative bytes against
                // ReusableBytes.
                progress.Progress(UpdatePhases.Reuse, reused += blob.OnDiskLength, plan.ReusableBytes);
            }
            progress.Phase(UpdatePhases.Download);
            // Fetches the missing blobs as byte ranges of the published archive into the builder.
            await RangeFetchExecutor.ExecuteAsync(plan, new Uri(content.ArchiveUrl), http, builder, target.LrarFileSize, progress)
                .ConfigureAwait(false);
            progress.Phase(UpdatePhases.Finalize);
            // Reports finalize progress through the callback, then switches to the Flush phase
            // when the builder invokes the last delegate.
            await builder.CommitAsync(default, (done, total) => progress.Progress(UpdatePhases.Finalize, done, total),
                () => progress.Phase(UpdatePhases.Flush)).ConfigureAwait(false);
        }
        return archivePath;
    }

    /// <summary>The installed archive as a blob source, or null when there is none or it cannot be read.</summary>
    private static LrarBlobInventory? OpenInstalled(string archivePath, LaunchProgress progress)
    {
        if (!File.Exists(archivePath))
            return null;
        try
        {
            return LrarBlobInventory.Open(archivePath);
        }
        catch (Exception ex) when (ex is IOException or InvalidDataException)
        {
            progress.Warn($"installed content is unreadable ({ex.Message}); downloading it whole.");
            return null;
        }
    }
}

using System.Diagnostics;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using AlteTro.ContentManifest;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Utilities;

namespace AlteTro.Launcher.Services;

public enum SelfUpdateCheckResult { UpToDate, Staged, Unappliable, Skipped, Failed }

public static class LauncherSelfUpdate
{
    /// <summary>Whether files can be created beside the install unit, which the restart swap needs.</summary>
    public static bool CanWriteBeside(UpdateTarget target)
        => Path.GetDirectoryName(target.Path) is { Length: > 0 } dir && Directory.Exists(dir) && SystemCheck.CanWrite(dir);
}

/// <summary>
/// The launcher's own update: checks <see cref="AppConfig.LauncherManifestUrl"/>, stages a newer build beside
/// the running one, swaps it in when the launcher exits and can start it again.
/// The manifest: <c>{"version":"3.4.0","builds":{"linux-x64":{"file":"…","size":…,"sha256":"…"}}}</c>, keyed by
/// <see cref="UpdateTarget.ManifestKeyFor"/>; each file lies under <see cref="ContentChannelPaths.LauncherBinaryPrefix"/>.
/// A bundle's file is a zip of the <c>.app</c>.
/// </summary>
public sealed class LauncherUpdateService
{
    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    private readonly UpdateTarget _target;
    private int _checking;
    private bool _relaunch;

    public LauncherUpdateService() : this(UpdateTarget.For(Environment.ProcessPath ?? ""))
    {
    }

    /// <summary>Updates the install at <paramref name="target"/> instead of the running one (for tests).</summary>
    internal LauncherUpdateService(UpdateTarget target) => _target = target;

    public string AvailableTag { get; private set; } = "";

    /// <summary>True once this session staged a build; the exit handler swaps it in.</summary>
    public bool UpdateReady { get; private set; }

    public void CleanupOnStartup()
    {
        Delete(_target.SupersededPath);
        Delete(_target.PartialPath);
        if (File.Exists(_target.MarkerPath))
        {
            App.Logger.Log("[self-update] the last update could not be applied: " + File.ReadAllText(_target.MarkerPath), LogLevel.Warning);
            Delete(_target.MarkerPath);
        }
    }

    public async Task<SelfUpdateCheckResult> CheckAsync()
    {
        if (Interlocked.Exchange(ref _checking, 1) == 1)
            return SelfUpdateCheckResult.Skipped;
        try
        {
            if (UpdateReady)
                return SelfUpdateCheckResult.Staged;
            using var http = HttpClientFactory.Create(TimeSpan.FromMinutes(10));
            var manifest = JsonSerializer.Deserialize<LauncherManifest>(
                await http.GetStringAsync(AppConfig.LauncherManifestUrl).ConfigureAwait(false), Json);
            var key = _target.ManifestKeyFor(GodotClientDownloader.ResolveRid());
            if (manifest?.Builds?.TryGetValue(key, out var build) != true || build is null
                || ParseVersion(manifest.Version) <= ParseVersion(AppConfig.LauncherVersion))
                return SelfUpdateCheckResult.UpToDate;
            if (!LauncherSelfUpdate.CanWriteBeside(_target))
                return SelfUpdateCheckResult.Unappliable;

            var url = AppConfig.ContentBaseUrl.TrimEnd('/') + "/" + ContentChannelPaths.LauncherBinaryPrefix + build.File;
            await DownloadVerifiedAsync(http, url, build).ConfigureAwait(false);
            Delete(_target.StagedPath);
            if (_target.Bundle)
            {
                ZipFile.ExtractToDirectory(_target.PartialPath, _target.StagedPath);
                File.Delete(_target.PartialPath);
            }
            else
            {
                File.Move(_target.PartialPath, _target.StagedPath);
                if (!OperatingSystem.IsWindows())
                    File.SetUnixFileMode(_target.StagedPath, File.GetUnixFileMode(_target.ExecutablePath));
            }
            AvailableTag = "v" + manifest.Version.TrimStart('v');
            UpdateReady = true;
            App.Logger.Log($"[self-update] staged {AvailableTag} at {_target.StagedPath}.", LogLevel.Info);
            return SelfUpdateCheckResult.Staged;
        }
        catch (Exception ex)
        {
            App.Logger.Log($"[self-update] check failed: {ex}", LogLevel.Warning);
            Delete(_target.PartialPath);
            return SelfUpdateCheckResult.Failed;
        }
        finally
        {
            Volatile.Write(ref _checking, 0);
        }
    }

    public void RequestRelaunchOnExit() => _relaunch = true;

    /// <summary>Running → superseded, staged → running. A failed swap puts the running one back and leaves a marker.</summary>
    public void ApplyIfStaged()
    {
        if (!UpdateReady)
            return;
        try
        {
            Delete(_target.SupersededPath);
            Move(_target.Path, _target.SupersededPath);
            try
            {
                Move(_target.StagedPath, _target.Path);
            }
            catch
            {
                Move(_target.SupersededPath, _target.Path);
                throw;
            }
            App.Logger.Log($"[self-update] applied {AvailableTag}.", LogLevel.Info);
        }
        catch (Exception ex)
        {
            App.Logger.Log($"[self-update] applying {AvailableTag} failed: {ex}", LogLevel.Error);
            try { File.WriteAllText(_target.MarkerPath, $"{AvailableTag}: {ex.Message}"); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    public void RelaunchIfRequested()
    {
        if (!_relaunch)
            return;
        try
        {
            Process.Start(new ProcessStartInfo { FileName = _target.ExecutablePath, UseShellExecute = false })?.Dispose();
        }
        catch (Exception ex)
        {
            App.Logger.Log($"[self-update] relaunch failed: {ex}", LogLevel.Error);
        }
    }

    private async Task DownloadVerifiedAsync(HttpClient http, string url, LauncherBuild build)
    {
        using (var body = await http.GetStreamAsync(url).ConfigureAwait(false))
        await using (var file = new FileStream(_target.PartialPath, FileMode.Create, FileAccess.Write, FileShare.None))
            await body.CopyToAsync(file).ConfigureAwait(false);
        var length = new FileInfo(_target.PartialPath).Length;
        string hash;
        await using (var file = File.OpenRead(_target.PartialPath))
            hash = Convert.ToHexStringLower(await SHA256.HashDataAsync(file).ConfigureAwait(false));
        if (length != build.Size || !string.Equals(hash, build.Sha256, StringComparison.OrdinalIgnoreCase))
            throw new InvalidDataException($"launcher build {url} is {length} bytes with SHA-256 {hash}; the manifest says {build.Size} and {build.Sha256}.");
    }

    private static Version ParseVersion(string? tag)
        => Version.TryParse((tag ?? "").TrimStart('v').Split('+', '-')[0], out var version) ? version : new Version(0, 0);

    private static void Move(string from, string to)
    {
        if (Directory.Exists(from)) Directory.Move(from, to);
        else File.Move(from, to);
    }

    private static void Delete(string path)
    {
        try
        {
            if (Directory.Exists(path)) Directory.Delete(path, recursive: true);
            else File.Delete(path);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            App.Logger?.Log($"[self-update] could not remove {path}: {ex.Message}", LogLevel.Warning);
        }
    }

    private sealed record LauncherManifest(string Version, Dictionary<string, LauncherBuild>? Builds);

    private sealed record LauncherBuild(string File, long Size, string Sha256);
}

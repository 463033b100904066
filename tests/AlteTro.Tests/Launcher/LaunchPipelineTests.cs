/*
 * Runs AssembledLaunchPipeline against an HttpListener on loopback that serves in-memory files by
 * URL path and honours byte ranges. Each test publishes one or more releases: an asset archive,
 * its skeleton, a zipped client script and a manifest signed by a chosen key. The tests then check
 * refusal of a stranger's signature, that an update downloads only the changed part of the
 * archive, recovery after a failed prepare, and launching the client and logging its exit. The
 * count of archive bytes served lets a test measure how much an update downloaded.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Writer;
using AlteTro.Launcher;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Utilities;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Tests.Launcher;

/// <summary>AssembledLaunchPipeline against a release served from a loopback listener.</summary>
[Collection("Launcher")]
public sealed class LaunchPipelineTests : IDisposable
{
    /// <summary>
    /// The cache, the client install and the published archives all live under this directory,
    /// which Dispose deletes.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory("pipeline-").FullName;
    /// <summary>
    /// Keyed by URL path. Tests change it while requests are served on pool threads, so every
    /// access takes the lock.
    /// </summary>
    private readonly Dictionary<string, byte[]> _files = new();
    private readonly HttpListener _listener = new();
    private readonly string _base;
    private readonly ECDsa _operator = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    /// <summary>
    /// Counts the .lrar bytes actually sent, with Interlocked, so a test can tell a partial
    /// download from a full one.
    /// </summary>
    private long _archiveBytesServed;

    public LaunchPipelineTests()
    {
        // Binding to port 0 makes the OS pick a free port, which is read and then released for the
        // HTTP listener's prefix.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        _base = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();
        _listener.Prefixes.Add(_base);
        _listener.Start();
        _ = Task.Run(ServeAsync);
    }

    /// <summary>
    /// The trusted key list holds only the operator's public key, as Base64 SubjectPublicKeyInfo.
    /// </summary>
    private AssembledLaunchPipeline Pipeline() => new(_base + "release-manifest.json",
        [Convert.ToBase64String(_operator.ExportSubjectPublicKeyInfo())],
        Path.Combine(_root, "cache"), Path.Combine(_root, "client"), _root);

    [Fact]
    public async Task A_manifest_signed_by_another_key_is_refused()
    {
        using var stranger = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        await PublishAsync(1, [Blob(1), Blob(2)], stranger);
        var pipeline = Pipeline();

        // Both preparing and resolving a launch must fail when the manifest is signed by an
        // untrusted key.
        await Assert.ThrowsAsync<LaunchPipelineException>(() => pipeline.PrepareAsync(new LaunchProgress(_ => { })));

        Assert.Throws<LaunchPipelineException>(() => pipeline.ResolveLaunch());
        Assert.False(Directory.Exists(Path.Combine(_root, "client", "client")));
    }

    [Fact]
    public async Task An_update_fetches_only_the_changed_blobs()
    {
        var pipeline = Pipeline();
        ProgressView? last = null;
        var progress = new LaunchProgress(view => last = view);
        await PublishAsync(1, [Blob(1), Blob(2), Blob(3)], _operator);
        await pipeline.PrepareAsync(progress);

        // Release 2 keeps blobs 1 and 2 and replaces blob 3 with blob 4; the counter is then reset
        // so only the update's downloads are counted.
        var r2 = await PublishAsync(2, [Blob(1), Blob(2), Blob(4)], _operator);
        Assert.True(await pipeline.UpdateAvailableAsync());
        Interlocked.Exchange(ref _archiveBytesServed, 0);
        await pipeline.PrepareAsync(progress);

        var launch = pipeline.ResolveLaunch();
        Assert.True(File.Exists(launch.ExecutablePath));
        Assert.Equal(r2, File.ReadAllBytes(launch.Environment[LaunchEnvironment.ArchivePathVar]));
        // Each blob is 200 000 bytes, so fetching only the one changed blob should stay under half
        // of the archive.
        Assert.InRange(_archiveBytesServed, 1, r2.Length / 2);
        Assert.Equal(100, last!.Percent);
        Assert.False(await pipeline.UpdateAvailableAsync());
    }

    [Fact]
    public async Task A_failed_prepare_leaves_the_release_to_prepare_again()
    {
        var pipeline = Pipeline();
        await PublishAsync(1, [Blob(1)], _operator);
        await pipeline.PrepareAsync(new LaunchProgress(_ => { }));
        lock (_files)
            _files.Remove("/r1.skel");

        await Assert.ThrowsAsync<LaunchPipelineException>(() => pipeline.PrepareAsync(new LaunchProgress(_ => { })));

        // The failure must not mark the release as installed, so an update is still reported.
        Assert.True(await pipeline.UpdateAvailableAsync());
    }

    [Fact]
    public Task Play_starts_the_client_with_its_log_file_and_environment_and_reports_its_exit() => LauncherUi.Run(async () =>
    {
        var pipeline = Pipeline();
        await PublishAsync(1, [Blob(1)], _operator);
        await pipeline.PrepareAsync(new LaunchProgress(_ => { }));
        var game = new GameViewModel(new RemoteUserProfile.UserProfile("1", "tester"), pipeline);
        var closed = false;
        // The handler sets the flag that the test waits on below.
        game.SetClientClosedHandler(() => closed = true);

        await game.LaunchGameCommand.ExecuteAsync(null);
        await LauncherUi.Until(() => closed);

        // Log names sort by their text, so Max picks the newest client log.
        var clientLog = Directory.GetFiles(App.Logger.LogDirectory, "client-*.log").Max()!;
        var written = File.ReadAllLines(clientLog);
        // The script echoes its arguments first, so line one must be the --log-file option with
        // that log's path.
        Assert.Equal("--log-file " + clientLog, written[0]);
        Assert.Contains($"{LaunchEnvironment.ArchivePathVar}={Path.Combine(_root, "cache", AssembledLaunchPipeline.ContentArchiveFileName)}", written);
        var log = File.ReadAllText(App.Logger.LogFilePath);
        // The launcher's own log must report exit code 7, followed by the tail of the client log.
        var report = log[log.LastIndexOf("[client] exited")..];
        Assert.StartsWith("[client] exited with code 7 ", report);
        Assert.Contains($"[client] last lines of {clientLog}:", report);
    });

    /// <summary>
    /// A fixed seed gives the same 200 000 pseudo-random bytes every time, so blobs reused across
    /// releases are identical.
    /// </summary>
    private static byte[] Blob(int seed)
    {
        var bytes = new byte[200_000];
        new Random(seed).NextBytes(bytes);
        return bytes;
    }

    /// <summary>Serves release <paramref name="release"/> signed by <paramref name="signer"/>; returns its archive.</summary>
    private async Task<byte[]> PublishAsync(uint release, byte[][] blobs, ECDsa signer)
    {
        var lrarPath = Path.Combine(_root, $"r{release}.lrar");
        var writer = new AssetArchiveWriter(lrarPath);
        // Blob i is stored under the Icon family with key i.
        for (var i = 0; i < blobs.Length; i++)
            writer.AddRawBlob(new AssetKey(AssetFamily.Icon, (uint)i), blobs[i]);
        await writer.CommitAsync();
        using var skel = new MemoryStream();
        ArchiveSkeleton.FromLrarFile(lrarPath).WriteTo(skel);
        using var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, leaveOpen: true))
        {
            // A client that writes its arguments and LR_* environment to its log file and exits at once.
            var game = archive.CreateEntry("game.sh");
            // The Unix mode 0755 goes in the upper 16 bits of the zip entry's external attributes
            // so the extracted script is executable.
            game.ExternalAttributes = Convert.ToInt32("755", 8) << 16;
            using var entry = new StreamWriter(game.Open());
            // $2 is the value following --log-file, so the script writes its arguments and then
            // its LR_ variables into that log and exits with code 7.
            entry.Write("#!/bin/sh\necho \"$@\" > \"$2\"\nenv | grep ^LR_ >> \"$2\"\nexit 7\n");
        }
        var lrar = File.ReadAllBytes(lrarPath);
        Serve($"r{release}.lrar", lrar);
        Serve($"r{release}.skel", skel.ToArray());
        Serve("client.zip", zip.ToArray());

        // The platform key is the current machine's runtime id, so the pipeline finds its own
        // entry. This exact text, including its whitespace, is what gets signed.
        var signed = $$"""
            {"version":1,"releaseVersion":{{release}},"contentVersion":{{release}},
             "client":{"version":"1","platforms":{"{{GodotClientDownloader.ResolveRid()}}":
               {"url":"{{_base}}client.zip","size":{{zip.Length}},"sha256":"{{Hex(zip.ToArray())}}","executable":"game.sh"} } },
             "content":{"archiveUrl":"{{_base}}r{{release}}.lrar","skeletonUrl":"{{_base}}r{{release}}.skel","skeletonSha256":"{{Hex(skel.ToArray())}}"} }
            """;
        var signature = signer.SignData(Encoding.UTF8.GetBytes(signed), HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence);
        Serve("release-manifest.json", Encoding.UTF8.GetBytes($$"""{"signed":{{signed}},"signature":"{{Convert.ToBase64String(signature)}}"}"""));
        return lrar;
    }

    /// <summary>
    /// Lowercase hex of the SHA-256 digest, the form the manifest carries.
    /// </summary>
    private static string Hex(byte[] bytes) => Convert.ToHexStringLower(SHA256.HashData(bytes));

    private void Serve(string name, byte[] body)
    {
        lock (_files)
            _files["/" + name] = body;
    }

    /// <summary>
    /// Closing the listener makes GetContextAsync throw, which ends the loop; each request is
    /// answered on its own task.
    /// </summary>
    private async Task ServeAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Answer(context));
        }
    }

    private void Answer(HttpListenerContext context)
    {
        var path = context.Request.Url!.AbsolutePath;
        byte[]? body;
        lock (_files)
            _files.TryGetValue(path, out body);
        // Disposing the response sends it, so a missing file still ends with a 404 reply.
        using var response = context.Response;
        if (body is null)
        {
            response.StatusCode = 404;
            return;
        }
        long from = 0, to = body.Length - 1;
        // Only a "bytes=start-end" range is parsed. The end is clamped to the last byte, so
        // bytes=0-999 of a 200 000-byte body sends 1000 bytes with status 206.
        if (context.Request.Headers["Range"] is { } range)
        {
            var bounds = range["bytes=".Length..].Split('-');
            (from, to) = (long.Parse(bounds[0]), Math.Min(long.Parse(bounds[1]), to));
            response.StatusCode = 206;
        }
        if (path.EndsWith(".lrar"))
            Interlocked.Add(ref _archiveBytesServed, to - from + 1);
        response.ContentLength64 = to - from + 1;
        response.OutputStream.Write(body, (int)from, (int)(to - from + 1));
    }

    public void Dispose()
    {
        // Closing the listener stops the accept loop before the files behind it are deleted.
        _listener.Close();
        _operator.Dispose();
        Directory.Delete(_root, recursive: true);
    }
}

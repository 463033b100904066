using System.Diagnostics;

namespace AlteTro.Launcher.Core;

/// <summary>
/// Exclusive claim on an install root, held for the whole prepare-or-repair pass.
///
/// Everything the launcher writes into the root — the staged archive, the client
/// swap, the repair rename — is a read-modify-write against files another process
/// can see mid-edit. This puts the lock on the thing being protected.
///
/// An OS handle, not an app-owned marker file: the lock releases with the process,
/// so a crash or a power cut cannot strand one and there is no stale-lock recovery
/// to get wrong.
/// </summary>
public sealed class InstallLock : IDisposable
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromMilliseconds(250);

    private readonly FileStream _handle;

    private InstallLock(FileStream handle)
    {
        _handle = handle;
    }

    /// <summary>
    /// Waits for the claim, reporting once rather than per poll if it is contended.
    /// </summary>
    /// <remarks>
    /// The caller owns the timeout; nothing here pulls the claim away from a holder
    /// that is still working. Cancellation throws <see cref="OperationCanceledException"/>;
    /// disposal releases the claim, including on the exception path, which is what
    /// keeps a failed pass from holding the directory hostage.
    /// </remarks>
    public static async Task<InstallLock> AcquireAsync(
        string directory,
        TimeSpan timeout,
        IProgressReporter reporter,
        CancellationToken ct = default)
    {
        // Creates the directory so opening the lock file can't fail on a missing parent.
        Directory.CreateDirectory(directory);
        var lockPath = Path.Combine(directory, ".install-lock");
        var elapsed = Stopwatch.StartNew();
        var waited = false;

        while (true)
        {
            ct.ThrowIfCancellationRequested();

            var handle = TryOpen(lockPath);
            if (handle is not null)
            {
                if (waited)
                {
                    reporter.Info("other launcher finished; continuing.");
                }
                return new InstallLock(handle);
            }

            // Checked only after a failed open, so a zero timeout still gets exactly one attempt.
            if (elapsed.Elapsed >= timeout)
            {
                throw new ContentPreparationException(
                    $"another process still holds the install lock at {lockPath} " +
                    $"after {timeout.TotalSeconds:F0}s.",
                    FailureKind.FilesInUse);
            }

            // The waiting message is sent once, not on every 250 ms poll.
            if (!waited)
            {
                waited = true;
                reporter.Info("another launcher is updating this install; waiting for it…");
            }
            // Cancellation during the wait throws from Task.Delay as OperationCanceledException.
            await Task.Delay(PollInterval, ct).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Null means another handle holds it.
    /// </summary>
    /// <remarks>
    /// Only that outcome is null. Permissions and a full disk are not contention —
    /// waiting them out would hide the real error behind a timeout.
    /// </remarks>
    private static FileStream? TryOpen(string lockPath)
    {
        try
        {
            // FileShare.None is the entire claim; nothing here reads or writes the file.
            return new FileStream(
                lockPath, FileMode.OpenOrCreate, FileAccess.ReadWrite,
                FileShare.None, bufferSize: 1, FileOptions.WriteThrough);
        }
        catch (IOException ex) when (FailureClassifier.Classify(ex) == FailureKind.FilesInUse)
        {
            return null; // another process holds the lock — normal.
        }
    }

    public void Dispose()
    {
        // Closing the handle is the release; the lock file itself stays on disk and is reused by
        // OpenOrCreate.
        _handle.Dispose();
    }
}

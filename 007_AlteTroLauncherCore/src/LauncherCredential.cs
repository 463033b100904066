using AlteTro.AccountTokens;

namespace AlteTro.Launcher.Core;

/// <summary>
/// The account token the launcher holds between signing in and handing it to the game:
/// where it lives, migrating it into OS-protected storage, and deciding when storage we
/// were handed is unusable rather than absent.
/// </summary>
public sealed class LauncherCredential
{
    private readonly AccountTokenStore _store;
    private readonly IEnumerable<string> _legacyDirectories;

    public LauncherCredential(
        AccountTokenStore store,
        IEnumerable<string> legacyDirectories)
    {
        _store = store;
        _legacyDirectories = legacyDirectories;
    }

    /// <summary>The shipped wiring: the process's current OS store, and the places an old plaintext token plausibly sits.</summary>
    public static LauncherCredential Default { get; } = new(
        AccountTokenStore.Default,
        DefaultLegacyDirectories());

    /// <summary>
    /// Where an old install kept the plaintext token, in the order they are worth checking.
    /// </summary>
    /// <remarks>
    /// The application's base directory, then the directory of the running executable
    /// when one is known.
    /// </remarks>
    public static IEnumerable<string> DefaultLegacyDirectories()
    {
        yield return AppContext.BaseDirectory;

        // ProcessPath can be null; GetDirectoryName then returns null and the directory is
        // skipped.
        var fromProcess = Path.GetDirectoryName(Environment.ProcessPath);
        if (!string.IsNullOrEmpty(fromProcess))
        {
            yield return fromProcess;
        }
    }

    /// <remarks>The absolute on-disk path of the store, surfaced for diagnostics.</remarks>
    public string FilePath => _store.FilePath;

    /// <summary>
    /// Whether there is a token to present, without moving anything.
    /// </summary>
    public bool Exists => _store.Exists;

    /// <summary>
    /// Moves a plaintext token found at a known legacy location into the store.
    /// </summary>
    /// <remarks>
    /// Failure-swallowing: a token that could not be moved is still at its legacy
    /// location, and the next launch tries again.
    /// </remarks>
    public void Migrate()
    {
        // Every directory is tried, even after one migrates, and the two defaults can be the same
        // path.
        foreach (var directory in _legacyDirectories)
        {
            try
            {
                _store.MigrateFrom(AccountTokenPaths.LegacyTokenFilePath(directory));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The token to present on this launch, or null when there is none that can be used.
    /// </summary>
    /// <remarks>
    /// An unreadable token is deleted and reported as absent; protected storage that is
    /// unavailable is reported as absent and left alone. Either way the player is asked
    /// to sign in rather than the launcher failing outright.
    /// </remarks>
    public string? TryRead()
    {
        // Migration runs first so a token left in a legacy location on this launch is readable
        // right away.
        Migrate();

        try
        {
            return _store.Read();
        }
        catch (AccountTokenUnreadableException)
        {
            // Deleted so the same unreadable token does not fail every launch; the player signs in
            // again.
            _store.Delete();
            return null;
        }
        catch (AccountTokenUnavailableException)
        {
            // Not deleted: unavailable storage may work again later with the token intact.
            return null;
        }
    }

    /// <summary>
    /// Persists a freshly issued token as it was received.
    /// </summary>
    /// <remarks>
    /// The caller owns all error handling here, rather than relying on
    /// <see cref="TryRead"/> style swallowing.
    /// </remarks>
    public void Write(string token) => _store.Write(token);

    /// <summary>Removes the token the launcher holds. Idempotent.</summary>
    public void Delete() => _store.Delete();
}

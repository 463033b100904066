/*
 * Reads, writes, migrates and deletes one saved sign-in token file. Write checks the token and
 * encrypts it through an ITokenProtector. It then writes a comment banner and one payload line of
 * the form prefix, scheme number, colon, ciphertext, using a temporary file that is renamed over
 * the target. Read skips blank and '#' lines, takes the first remaining line, checks its scheme
 * number against the current protector and decrypts it. The protector is created lazily, so
 * building a store, Exists, Delete and any Read that fails before the scheme check never create
 * it.
 */
namespace AlteTro.AccountTokens;

public sealed class AccountTokenStore
{
    /// <summary>
    /// Limit in characters after trimming, shared by Validated and the legacy migration check.
    /// </summary>
    private const int MaxTokenLength = 256;

    private const string PayloadPrefix = "LRTK";

    private const string WarningBanner =
        "# ===================================================================\n" +
        "#  ALTETRO SIGN-IN CREDENTIAL - DO NOT SHARE THIS FILE\n" +
        "# ===================================================================\n" +
        "#\n" +
        "#  This file is what keeps you signed in. Anyone who gets it AND\n" +
        "#  access to this computer can sign in as you and take everything\n" +
        "#  on your account.\n" +
        "#\n" +
        "#  AlteTro staff will NEVER ask you to send this file,\n" +
        "#  upload it, or paste what is in it. Nobody needs it to help you\n" +
        "#  with a bug, a crash, or a support request. If someone asks you\n" +
        "#  for it, they are trying to steal your account.\n" +
        "#\n" +
        "#  The contents below are encrypted and tied to this computer, so\n" +
        "#  they will not work anywhere else. Do not share the file anyway.\n" +
        "#\n" +
        "# ===================================================================";

    private readonly string _path;

    /// <summary>
    /// Deferred because on non-Windows platforms creating the protector loads or creates the device
    /// secret on disk.
    /// </summary>
    private readonly Lazy<ITokenProtector> _protectorSource;

    private ITokenProtector _protector => _protectorSource.Value;

    public AccountTokenStore(string tokenFilePath)
        : this(tokenFilePath, new Lazy<ITokenProtector>(TokenProtectors.ForCurrentPlatform))
    {
    }

    /// <summary>
    /// The given protector is wrapped in a Lazy that simply returns it, so the rest of the class
    /// works the same either way.
    /// </summary>
    internal AccountTokenStore(string tokenFilePath, ITokenProtector protector)
        : this(tokenFilePath, new Lazy<ITokenProtector>(() => protector))
    {
    }

    private AccountTokenStore(string tokenFilePath, Lazy<ITokenProtector> protectorSource)
    {
        _path = tokenFilePath;
        _protectorSource = protectorSource;
    }

    /// <summary>
    /// Each access builds a new store for the platform token path; nothing is cached.
    /// </summary>
    public static AccountTokenStore Default => new(AccountTokenPaths.TokenFilePath);

    public string FilePath => _path;

    public bool Exists => File.Exists(_path);

    public string Read()
    {
        if (!File.Exists(_path))
        {
            throw new AccountTokenUnavailableException("No sign-in is stored on this computer.");
        }

        string contents;
        try
        {
            contents = File.ReadAllText(_path);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new AccountTokenUnavailableException(
                $"The saved sign-in could not be read: {e.Message}", e);
        }

        // Only the first non-comment line is used; any later lines are ignored.
        var payload = ExtractPayloadLine(contents)
            ?? throw new AccountTokenUnavailableException("The saved sign-in file is empty.");

        // A line without the prefix is treated as a bare token. It is returned after the trim and
        // length checks, without decryption.
        if (!payload.StartsWith(PayloadPrefix, StringComparison.Ordinal))
        {
            return Validated(payload);
        }

        var colon = payload.IndexOf(':');
        // Example: "LRTK2:abc" has its colon at index 5, so the scheme text is "2". "LRTK:abc" has
        // it at index 4, equal to the prefix length, so it has no scheme digits and is rejected.
        if (colon < 0 || colon <= PayloadPrefix.Length)
        {
            throw new AccountTokenUnreadableException("The saved sign-in file is malformed.");
        }

        // byte.TryParse also rejects non-numeric text and values above 255.
        if (!byte.TryParse(
                payload[PayloadPrefix.Length..colon], out var scheme))
        {
            throw new AccountTokenUnreadableException("The saved sign-in file is malformed.");
        }

        // This first use of _protector creates the protector. A file written under another scheme
        // fails here instead of during decryption.
        if (scheme != _protector.Scheme)
        {
            throw new AccountTokenUnreadableException(
                $"The saved sign-in was written by a different protection scheme ({scheme}).");
        }

        // The decrypted text goes through the same trim and length rules that Write applies.
        return Validated(_protector.Unprotect(payload[(colon + 1)..]));
    }

    public void Write(string token)
    {
        var value = Validated(token);

        // GetDirectoryName gives an empty string for a bare file name; the current directory is
        // then used and nothing is created.
        var directory = Path.GetDirectoryName(_path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var contents =
            WarningBanner + Environment.NewLine +
            PayloadPrefix + _protector.Scheme + ":" + _protector.Protect(value) + Environment.NewLine;

        // A unique temporary name per write keeps concurrent writers apart. Permissions are
        // narrowed before the rename, so where that succeeds the token reaches its final path
        // already restricted.
        var temporaryPath = $"{_path}.{Guid.NewGuid():N}.tmp";
        File.WriteAllText(temporaryPath, contents);
        OwnerOnlyPermissions.Apply(temporaryPath);
        File.Move(temporaryPath, _path, overwrite: true);
    }

    /// <summary>
    /// Errors are swallowed, so a locked or protected file stays in place and no error is reported.
    /// </summary>
    public void Delete()
    {
        try
        {
            if (File.Exists(_path))
            {
                File.Delete(_path);
            }
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// Returns true only when a legacy token was copied into this store. If a current file already
    /// exists, or the legacy text trims to empty or exceeds the length limit, the legacy file is
    /// deleted without being used. On an I/O or access error the method returns false and keeps the
    /// legacy file.
    /// </summary>
    public bool MigrateFrom(string legacyPath)
    {
        if (!File.Exists(legacyPath))
        {
            return false;
        }

        if (Exists)
        {
            TryDeleteLegacy(legacyPath);
            return false;
        }

        try
        {
            var legacy = File.ReadAllText(legacyPath).Trim();
            if (legacy.Length > 0 && legacy.Length <= MaxTokenLength)
            {
                Write(legacy);
                TryDeleteLegacy(legacyPath);
                return true;
            }
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return false;
        }

        TryDeleteLegacy(legacyPath);
        return false;
    }

    private static void TryDeleteLegacy(string legacyPath)
    {
        try
        {
            File.Delete(legacyPath);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// Splitting on '\n' and then trimming also removes a trailing '\r', so CRLF files parse the
    /// same way.
    /// </summary>
    private static string? ExtractPayloadLine(string contents)
    {
        foreach (var line in contents.Split('\n'))
        {
            var trimmed = line.Trim();
            if (trimmed.Length == 0 || trimmed.StartsWith('#'))
            {
                continue;
            }

            return trimmed;
        }

        return null;
    }

    /// <summary>
    /// An empty token raises the unavailable exception, while an overlong one raises the unreadable
    /// exception.
    /// </summary>
    private static string Validated(string token)
    {
        var value = token.Trim();
        if (value.Length == 0)
        {
            throw new AccountTokenUnavailableException("The saved sign-in is empty.");
        }

        if (value.Length > MaxTokenLength)
        {
            throw new AccountTokenUnreadableException("The saved sign-in is not a valid token.");
        }

        return value;
    }
}

/*
 * Supplies the key inputs for the non-Windows token protector: a random 32-byte device secret kept
 * in the data directory, and a machine salt read from the system's machine identifier. An existing
 * secret is reused if it has the right size; otherwise fresh random bytes are written through a
 * temporary file. I/O and access errors while loading or creating the secret become
 * AccountTokenUnavailableException. Any failure to find an identifier just gives an empty salt.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace AlteTro.AccountTokens;

internal static class DeviceKeyMaterial
{
    private const string DeviceSecretFileName = "device.key";

    /// <summary>
    /// A stored secret of any other length is treated as corrupt and replaced.
    /// </summary>
    private const int DeviceSecretBytes = 32;

    internal static byte[] LoadOrCreateDeviceSecret()
    {
        try
        {
            return LoadOrCreateDeviceSecretCore();
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new AccountTokenUnavailableException(
                "The sign-in data directory could not be read or written.", e);
        }
    }

    private static byte[] LoadOrCreateDeviceSecretCore()
    {
        var directory = AccountTokenPaths.DataDirectory;
        var secretPath = Path.Combine(directory, DeviceSecretFileName);

        if (File.Exists(secretPath))
        {
            var existing = File.ReadAllBytes(secretPath);
            if (existing.Length == DeviceSecretBytes)
            {
                return existing;
            }

            // After this delete, a token encrypted under the old secret can no longer be
            // decrypted.
            File.Delete(secretPath);
        }

        Directory.CreateDirectory(directory);
        // The directory is restricted to its owner before the secret is written into it.
        OwnerOnlyPermissions.Apply(directory, isDirectory: true);

        var secret = RandomNumberGenerator.GetBytes(DeviceSecretBytes);
        var temporaryPath = Path.Combine(directory, $"{DeviceSecretFileName}.{Guid.NewGuid():N}.tmp");
        File.WriteAllBytes(temporaryPath, secret);
        OwnerOnlyPermissions.Apply(temporaryPath);

        try
        {
            // With overwrite set to false, the move fails if another process stored a secret
            // first. That process's secret then wins, so both use the same key.
            File.Move(temporaryPath, secretPath, overwrite: false);
            return secret;
        }
        catch (IOException)
        {
            File.Delete(temporaryPath);
            // If the winning file has the wrong size it is not replaced again; the failure
            // surfaces as unreadable.
            var raced = File.ReadAllBytes(secretPath);
            if (raced.Length != DeviceSecretBytes)
            {
                throw new AccountTokenUnreadableException(
                    "The device key on this computer is corrupt and could not be replaced.");
            }

            return raced;
        }
    }

    /// <summary>
    /// Returns an empty array when no identifier is found, including on any platform other than
    /// Linux and macOS. HKDF then runs with an empty salt.
    /// </summary>
    internal static byte[] MachineSalt()
    {
        var identifier = ReadMachineIdentifier();
        return identifier is null ? [] : Encoding.UTF8.GetBytes(identifier);
    }

    private static string? ReadMachineIdentifier()
    {
        try
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // The first existing, non-blank file is used. The second path is read only when
                // the first is missing or blank.
                foreach (var path in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    if (File.Exists(path))
                    {
                        var value = File.ReadAllText(path).Trim();
                        if (value.Length > 0)
                        {
                            return value;
                        }
                    }
                }

                return null;
            }

            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return ReadMacPlatformUuid();
            }

            return null;
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return null;
        }
    }

    private static string? ReadMacPlatformUuid()
    {
        try
        {
            var psi = new ProcessStartInfo
            {
                FileName = "/usr/sbin/ioreg",
                Arguments = "-rd1 -c IOPlatformExpertDevice",
                RedirectStandardOutput = true,
                RedirectStandardError = false,
                UseShellExecute = false,
            };

            using var process = Process.Start(psi);
            if (process is null)
            {
                return null;
            }

            // The output read starts before the wait, so a full stdout pipe cannot stall the child
            // while this thread waits for it to exit.
            var output = process.StandardOutput.ReadToEndAsync();
            // Waits at most 5000 ms for exit, then up to 5 more seconds for the output; either
            // timeout returns null.
            if (!process.WaitForExit(5000))
            {
                try { process.Kill(entireProcessTree: true); } catch (InvalidOperationException) { }
                return null;
            }

            if (!output.Wait(TimeSpan.FromSeconds(5)))
            {
                return null;
            }

            foreach (var line in output.Result.Split('\n'))
            {
                var key = line.IndexOf("IOPlatformUUID", StringComparison.Ordinal);
                if (key < 0)
                {
                    continue;
                }

                // Takes the first quoted value after the '=' that follows the key, so a line like
                // "IOPlatformUUID" = "ABC" gives ABC. With no '=', IndexOf returns -1 and the
                // search starts at index 0.
                var firstQuote = line.IndexOf('"', line.IndexOf('=', key) + 1);
                if (firstQuote < 0)
                {
                    continue;
                }

                var secondQuote = line.IndexOf('"', firstQuote + 1);
                if (secondQuote < 0)
                {
                    continue;
                }

                var uuid = line[(firstQuote + 1)..secondQuote].Trim();
                if (uuid.Length > 0)
                {
                    return uuid;
                }
            }

            return null;
        }
        catch (Exception e) when (e is IOException or InvalidOperationException or SystemException)
        {
            return null;
        }
    }
}

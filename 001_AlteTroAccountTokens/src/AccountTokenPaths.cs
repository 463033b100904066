/*
 * Works out where sign-in files are kept. Each operating system gets its own per-user data
 * directory, the encrypted token file sits inside that directory, and a legacy token file sits
 * inside a given install directory. Both AccountTokenStore.Default and DeviceKeyMaterial read
 * DataDirectory, so changing it moves the token file and the device key together.
 */
using System.Runtime.InteropServices;

namespace AlteTro.AccountTokens;

public static class AccountTokenPaths
{
    public const string FileName = "credentials.sec";

    public const string LegacyFileName = ".launcher";

    public static string DataDirectory
    {
        get
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Legends");
            }

            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                return Path.Combine(home, "Library", "Application Support", "Legends");
            }

            // A relative or empty XDG_DATA_HOME is ignored. With it unset on Linux, the result is
            // ~/.local/share/legends under the user profile.
            var xdgDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var dataRoot = !string.IsNullOrEmpty(xdgDataHome) && Path.IsPathRooted(xdgDataHome)
                ? xdgDataHome
                : Path.Combine(home, ".local", "share");
            return Path.Combine(dataRoot, "legends");
        }
    }

    public static string TokenFilePath => Path.Combine(DataDirectory, FileName);

    public static string LegacyTokenFilePath(string installDirectory)
        => Path.Combine(installDirectory, LegacyFileName);
}

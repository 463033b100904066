/*
 * Restricts a file to owner read and write, or a directory to owner read, write and execute, on
 * non-Windows systems. Windows paths are left unchanged, and I/O and access errors are ignored, so
 * callers carry on with whatever permissions exist.
 */
using System.Runtime.InteropServices;

namespace AlteTro.AccountTokens;

internal static class OwnerOnlyPermissions
{
    internal static void Apply(string path, bool isDirectory = false)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return;
        }

        try
        {
            File.SetUnixFileMode(
                path,
                isDirectory ? UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute : UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
        }
    }
}

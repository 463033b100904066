/*
 * Chooses DPAPI on Windows; elsewhere it uses the device-key protector, which loads or creates the
 * device secret when it is built.
 */
namespace AlteTro.AccountTokens;

internal static class TokenProtectors
{
    internal static ITokenProtector ForCurrentPlatform()
    {
        if (OperatingSystem.IsWindows())
        {
            return new DpapiTokenProtector();
        }

        return MachineKeyTokenProtector.CreateDefault();
    }
}

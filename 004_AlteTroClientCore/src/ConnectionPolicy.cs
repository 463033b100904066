namespace AlteTro.Client.Core;

/// <summary>
/// Process-wide network-connect policy for the client.
/// </summary>
public static class ConnectionPolicy
{
    public const string DisableTlsEnvVar = "LR_DISABLE_TLS";

    /// <summary>
    /// Whether a connect to <paramref name="host"/> should use TLS. TLS is off
    /// when disabled through <see cref="DisableTlsEnvVar"/>, for an empty host,
    /// and for a loopback host.
    /// </summary>
    public static bool ShouldUseTls(string host)
    {
        // The environment override is checked first, so it disables TLS for every host, remote
        // ones included.
        if (IsTlsDisabledByEnv()) return false;
        if (string.IsNullOrWhiteSpace(host)) return false;
        if (host.Equals("localhost", StringComparison.OrdinalIgnoreCase)) return false;
        return !(System.Net.IPAddress.TryParse(host, out var ip) && System.Net.IPAddress.IsLoopback(ip));
    }

    private static bool IsTlsDisabledByEnv()
    {
        var raw = Environment.GetEnvironmentVariable(DisableTlsEnvVar)?.Trim();
        // An unset or blank variable keeps TLS on. Only "1", "true" or "yes" (case-insensitive,
        // trimmed) disable it; any other value such as "0" leaves TLS on.
        if (string.IsNullOrEmpty(raw)) return false;
        return raw == "1" || raw.Equals("true", StringComparison.OrdinalIgnoreCase)
            || raw.Equals("yes", StringComparison.OrdinalIgnoreCase);
    }
}

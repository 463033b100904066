using System;
using System.Net.Http;

namespace AlteTro.Launcher.Utilities;

/// <summary>
/// Single place to construct launcher HTTP clients, so every request carries the client version.
/// Callers own and dispose the clients they get.
/// </summary>
public static class HttpClientFactory {
    // Header carrying the launcher version on every client the factory builds.
    private const string LauncherVersionHeader = "X-Launcher-Version";

    /// <summary>
    /// A new client with the shared launcher headers applied. Pass <paramref name="timeout"/> when the
    /// call site needs a bounded request; otherwise the client's default timeout applies.
    /// </summary>
    public static HttpClient Create(TimeSpan? timeout = null) {
        HttpClient client = new HttpClient();
        if (timeout.HasValue) {
            client.Timeout = timeout.Value;
        }

        ApplyStandardHeaders(client);
        return client;
    }

    /// <summary>
    /// A new client over the supplied message handler, with the shared launcher headers applied. Use
    /// this when a call site must control its own handler settings.
    /// </summary>
    public static HttpClient Create(HttpMessageHandler handler, TimeSpan? timeout = null) {
        HttpClient client = new HttpClient(handler);
        if (timeout.HasValue) {
            client.Timeout = timeout.Value;
        }

        ApplyStandardHeaders(client);
        return client;
    }

    /// <summary>
    /// Adds the launcher version header to an already-constructed client — for call sites that inject
    /// a client rather than build one and still need the header applied.
    /// </summary>
    public static void ApplyStandardHeaders(HttpClient client) {
        // Add appends a value, so calling this twice on the same client sends the header twice.
        client.DefaultRequestHeaders.Add(LauncherVersionHeader, AppConfig.LauncherVersion);
    }
}

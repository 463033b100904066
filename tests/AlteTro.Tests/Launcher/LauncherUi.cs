using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using AlteTro.Launcher;
using Avalonia.Headless;

namespace AlteTro.Tests.Launcher;

/// <summary>Runs launcher view-model tests on a headless Avalonia UI thread with the launcher's own App,
/// its stored sign-in and game data in a temporary XDG_DATA_HOME. The launcher is configured for a local
/// backend ("localhost": API on port 3000, content on port 80); its requests to those two reach one loopback
/// listener here through a proxy, which answers as that backend.</summary>
internal static class LauncherUi
{
    private static readonly HeadlessUnitTestSession Session;
    private static readonly HttpListener Listener = new();

    /// <summary>Each account's characters. The stored refresh token, and the access token it gives, is the account's name.</summary>
    public static readonly Dictionary<string, List<string>> Accounts = new();
    /// <summary>The legacy character that can be linked, and its password.</summary>
    public const string LegacyName = "Oldhero", LegacyPassword = "right";
    public static int LinkAttemptsLeft;
    /// <summary>The account the browser step signs in.</summary>
    public static string BrowserAccount = "";
    /// <summary>Content files by path, and the API calls made, as "POST /auth/revoke".</summary>
    public static readonly Dictionary<string, byte[]> Files = new();
    public static readonly List<string> Calls = new();

    static LauncherUi()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("altetro-launcher-").FullName);
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var proxy = new Uri($"http://localhost:{((IPEndPoint)probe.LocalEndpoint).Port}/");
        probe.Stop();
        Listener.Prefixes.Add(proxy.ToString());
        Listener.Start();
        _ = Task.Run(ServeAsync);
        LauncherEnv.Server.ApiHostname = LauncherEnv.Server.ContentHostname = "localhost";
        HttpClient.DefaultProxy = new BackendProxy(proxy);
        Session = HeadlessUnitTestSession.StartNew(typeof(App));
    }

    public static Task Run(Func<Task> test) => Session.Dispatch(async () =>
    {
        await test();
        return true;
    }, CancellationToken.None);

    public static async Task Until(Func<bool> condition, int seconds = 15)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(seconds), "timed out waiting for the view-model");
            await Task.Delay(50);
        }
    }

    /// <summary>Sends only the launcher's local-backend requests to the listener.</summary>
    private sealed class BackendProxy(Uri listener) : IWebProxy
    {
        public ICredentials? Credentials { get; set; }
        public Uri GetProxy(Uri destination) => listener;
        public bool IsBypassed(Uri host) => host.Host != "localhost" || host.Port is not (3000 or 80);
    }

    private static async Task ServeAsync()
    {
        while (Listener.IsListening)
        {
            var context = await Listener.GetContextAsync();
            _ = Task.Run(() => Answer(context));
        }
    }

    private static void Answer(HttpListenerContext context)
    {
        using var response = context.Response;
        var request = context.Request;
        var path = request.Url!.AbsolutePath;
        var body = JsonNode.Parse(request.HasEntityBody ? new StreamReader(request.InputStream).ReadToEnd() : "{}")!;
        object? answer;
        lock (Accounts)
        {
            Calls.Add($"{request.HttpMethod} {path}");
            var account = (request.Headers["Authorization"] ?? "").Replace("Bearer", "").Trim();
            var token = (string?)body["refresh_token"] ?? "";
            answer = path switch
            {
                "/auth/token" when Accounts.ContainsKey(token) => new { access_token = token },
                "/auth/revoke" => new { },
                "/auth/revoke-all" => new { revoked = 2 },
                "/auth/status" => new { refresh_token = BrowserAccount },
                "/graphql" when Accounts.TryGetValue(account, out var characters) => new { data = Graphql(account, characters, body) },
                _ => Files.GetValueOrDefault(path),
            };
        }
        if (answer is null)
            response.StatusCode = 404;
        else
            response.OutputStream.Write(answer as byte[] ?? Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer)));
    }

    private static object Graphql(string account, List<string> characters, JsonNode body)
    {
        var query = (string)body["query"]!;
        var password = (string?)body["variables"]?["password"];
        if (query.Contains("GetProfile"))
            return new { self = new { id = account, username = account } };
        if (query.Contains("validateLegacyCredentials"))
            return new { validateLegacyCredentials = password == LegacyPassword
                ? new { success = true, character = new { name = LegacyName, level = 40 }, linkToken = "link-1" }
                : (object)new { success = false, errorMessage = "Wrong username or password.", attemptsRemaining = --LinkAttemptsLeft } };
        if (query.Contains("confirmCharacterLink"))
        {
            characters.Add(LegacyName);
            return new { confirmCharacterLink = new { success = true } };
        }
        return new { self = new
        {
            aislings = characters.Select(name => new { name, level = 1, location = new { name = "Town One", position = new { x = 1, y = 2 } } }),
            achievementProgress = Array.Empty<object>(),
        } };
    }
}

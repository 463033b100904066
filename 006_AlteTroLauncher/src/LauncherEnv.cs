/*
 * Decides where the launcher keeps its state and loads Server settings from an optional
 * Launcher.Config.json there. This runs once, in the static constructor, on first use of any
 * member. Bundled macOS builds use LauncherState.Root and other builds use the executable's
 * folder. Keys missing from the file's Server section keep the compiled defaults.
 */
using System;
using System.IO;
using AlteTro.Launcher.Core;
using Microsoft.Extensions.Configuration;

namespace AlteTro.Launcher;

public static class LauncherEnv
{
    public static string ExecutableDirectory { get; }

    public static string StateDirectory { get; }

    public static ServerConfig Server { get; }

    static LauncherEnv()
    {
        // ProcessPath can be null, in which case the current directory is used instead.
        ExecutableDirectory = Path.GetDirectoryName(Environment.ProcessPath) ?? Directory.GetCurrentDirectory();
        StateDirectory = MacAppBundle.IsBundled ? LauncherState.Root : ExecutableDirectory;

        var configuration = BuildConfiguration(StateDirectory);
        Server = new ServerConfig();
        configuration.GetSection("Server").Bind(Server);
    }

    internal static IConfigurationRoot BuildConfiguration(string stateDirectory)
    {
        try
        {
            Directory.CreateDirectory(stateDirectory);
            var builder = new ConfigurationBuilder();
            if (Directory.Exists(stateDirectory))
            {
                // optional: true means a missing file leaves every ServerConfig default in place
                // instead of throwing.
                builder.SetBasePath(stateDirectory).AddJsonFile("Launcher.Config.json", optional: true);
            }
            return builder.Build();
        }
        catch (Exception ex)
        {
            // A failure here, such as an unwritable directory or malformed JSON during Build,
            // falls back to an empty configuration.
            Console.WriteLine("Launcher config unavailable (" + ex.GetType().Name + "); using compiled defaults.");
            return new ConfigurationBuilder().Build();
        }
    }

    public class ServerConfig
    {
        public string GameHostname { get; set; } = "game.example";

        public string ApiHostname { get; set; } = "backend.example";

        public string ContentHostname { get; set; } = "content.example";

        /// <summary>Base64 DER SubjectPublicKeyInfo of each operator key a release manifest may be signed with.
        /// None configured: every release manifest is refused.</summary>
        public List<string> ReleasePublicKeys { get; set; } = [];
    }
}

namespace AlteTro.Launcher.Core;

/// <summary>One log file per game run, and how the launcher judges and describes the run's end.</summary>
public static class ClientExitReport
{
    /// <summary>A non-zero (or unreadable) exit sooner than this after start means the game never got going.</summary>
    public static readonly TimeSpan StartupWindow = TimeSpan.FromSeconds(30);

    private const int KeptLogs = 10;
    private const int TailLines = 40;

    public static string LogPathIn(string directory, DateTime utc)
        => Path.Combine(directory, $"client-{utc:yyyyMMdd-HHmmss}.log");

    /// <summary>Keeps the newest logs (their names sort by time), so room is left for the next run's.</summary>
    public static void PruneOldLogs(string directory)
    {
        if (!Directory.Exists(directory))
            return;
        foreach (var old in Directory.GetFiles(directory, "client-*.log").OrderDescending().Skip(KeptLogs - 1))
        {
            try { File.Delete(old); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    /// <summary>The Godot command-line option that sends the engine's log to a file.</summary>
    public static IEnumerable<string> LogFileArguments(string logPath) => ["--log-file", logPath];

    public static bool LooksLikeStartupFailure(int? exitCode, TimeSpan lifetime)
        => exitCode != 0 && lifetime < StartupWindow;

    public static string Describe(int? exitCode, TimeSpan lifetime, bool isWindows)
    {
        var ran = $"after {lifetime:hh\\:mm\\:ss}";
        return exitCode switch
        {
            null => $"[client] exited {ran}; its exit code could not be read.",
            0 => $"[client] exited normally {ran}.",
            // NTSTATUS crash codes (0xC0000005 access violation, …) read best in hex.
            < 0 when isWindows => $"[client] crashed {ran} with status 0x{exitCode:X8}.",
            // .NET reports a Unix process killed by signal N as exit code 128 + N.
            > 128 and < 160 when !isWindows => $"[client] was ended by signal {exitCode - 128} {ran}.",
            _ => $"[client] exited with code {exitCode} {ran}.",
        };
    }

    public static ErrorReport.LogTail ReadClientLogTail(string logPath) => ErrorReport.ReadLogTail(logPath, TailLines);
}

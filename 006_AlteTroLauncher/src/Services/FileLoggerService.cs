namespace AlteTro.Launcher.Services;

/// <summary>Appends timestamped lines to <c>logs/&lt;fileName&gt;</c> in the launcher's state directory.</summary>
public sealed class FileLoggerService : ILoggerService
{
    private readonly Lock _gate = new();

    public FileLoggerService(string fileName)
    {
        LogDirectory = Path.Combine(LauncherEnv.StateDirectory, "logs");
        LogFilePath = Path.Combine(LogDirectory, fileName);
        Directory.CreateDirectory(LogDirectory);
    }

    public string LogFilePath { get; }

    public string LogDirectory { get; }

    public void Log(string message, LogLevel level)
    {
        var line = $"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}";
        lock (_gate)
        {
            try
            {
                File.AppendAllText(LogFilePath, line);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                // A log that cannot be written must not take the launcher down; the console still has it.
                Console.Error.Write(line);
            }
        }
    }
}

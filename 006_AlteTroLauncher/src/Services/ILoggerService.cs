namespace AlteTro.Launcher.Services;

public enum LogLevel { Debug, Info, Warning, Error }

/// <summary>The launcher's log: <see cref="App.Logger"/>.</summary>
public interface ILoggerService
{
    /// <summary>Safe to call from any thread.</summary>
    void Log(string message, LogLevel level);

    string LogFilePath { get; }

    /// <summary>Where this log, the game's per-run logs and the error reports live.</summary>
    string LogDirectory { get; }
}

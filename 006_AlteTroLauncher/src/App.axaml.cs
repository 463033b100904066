/*
 * Creates the shared logger and launcher update service once the framework is up, then shows the
 * main window. On desktop the window is fixed at 1080x720 and cannot be resized; other lifetimes
 * get it as the single view. On desktop exit, a staged update is applied and then a relaunch
 * happens if one was requested. RestartForUpdate sets that request and shuts the desktop lifetime
 * down so that the exit handler runs.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.ViewModels;
using AlteTro.Launcher.Views;

namespace AlteTro.Launcher;

public partial class App : Application
{
    public static ILoggerService Logger { get; private set; }

    public static LauncherUpdateService LauncherUpdates { get; private set; }

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        Logger = new FileLoggerService("application.log");
        Logger.Log("Application starting up.", LogLevel.Info);
        Logger.Log("Logging to " + Logger.LogFilePath, LogLevel.Info);

        LauncherUpdates = new LauncherUpdateService();
        LauncherUpdates.CleanupOnStartup();

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            var mainWindow = new MainWindow
            {
                DataContext = new MainWindowViewModel(),
                Width = 1080,
                Height = 720,
                CanResize = false
            };
            desktop.MainWindow = mainWindow;

            desktop.Exit += (_, _) =>
            {
                // Applying the staged update comes before the relaunch check, and both run only
                // after the window has closed.
                LauncherUpdates.ApplyIfStaged();
                LauncherUpdates.RelaunchIfRequested();
            };
        }
        else if (ApplicationLifetime is ISingleViewApplicationLifetime singleView)
        {
            singleView.MainView = new MainWindow
            {
                DataContext = new MainWindowViewModel()
            };
        }

        base.OnFrameworkInitializationCompleted();
        Logger.Log("Framework initialization completed.", LogLevel.Info);
    }

    public static void RestartForUpdate()
    {
        // The null-conditional covers a call made before OnFrameworkInitializationCompleted has
        // created the service.
        LauncherUpdates?.RequestRelaunchOnExit();

        if (Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            desktop.Shutdown(0);
            return;
        }

        // Under a single-view lifetime the exit handler was never attached, so the relaunch
        // request stays set with nothing to act on it.
        Logger.Log("[self-update] restart requested but this lifetime cannot shut down.", LogLevel.Info);
    }
}

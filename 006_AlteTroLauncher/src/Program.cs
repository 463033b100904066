/*
 * Configures Avalonia with App, platform detection, the Inter font and trace logging, then runs it
 * under the classic desktop lifetime that App's exit handling depends on.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Avalonia;

namespace AlteTro.Launcher;

internal sealed class Program
{
    [DllImport("kernel32.dll")]
    [SupportedOSPlatform("windows")]
    private static extern bool AllocConsole();

    [STAThread]
    public static void Main(string[] args)
    {
        Console.WriteLine("Starting launcher...");
        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
}

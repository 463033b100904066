using System.Diagnostics;
using AlteTro.Launcher;
using Avalonia.Headless;

namespace AlteTro.Tests.Launcher;

/// <summary>Runs launcher view-model tests on a headless Avalonia UI thread with the launcher's own App,
/// its stored sign-in and game data in a temporary XDG_DATA_HOME.</summary>
internal static class LauncherUi
{
    private static readonly HeadlessUnitTestSession Session;

    static LauncherUi()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("altetro-launcher-").FullName);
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
}

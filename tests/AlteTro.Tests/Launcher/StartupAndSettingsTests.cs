/*
 * Exercises the launcher's startup screen flow, the settings page's system check and repair
 * actions, and the launcher's self-update, each inside LauncherUi.Run. The settings tests pass
 * plain lambdas to SettingsViewModel so a test can flip whether changes are allowed and count
 * refreshes. Update and repair tests work on real files, in the launcher cache directory or in a
 * temporary directory, and check file contents before and after each step. The self-update test
 * registers a manifest and a build in LauncherUi.Files by path and removes the manifest
 * afterwards.
 */
using System.Security.Cryptography;
using System.Text.Json;
using AlteTro.ContentManifest;
using AlteTro.Launcher;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.Utilities;
using AlteTro.Launcher.ViewModels;
using AlteTro.Launcher.Views;

namespace AlteTro.Tests.Launcher;

[Collection("Launcher")]
public class StartupAndSettingsTests
{
    [Fact]
    public Task Without_a_stored_sign_in_the_splash_gives_way_to_the_sign_in_screen() => LauncherUi.Run(async () =>
    {
        // With no refresh token kept, startup has no saved session to resume, so it must end on
        // the sign-in screen.
        Token.DeleteRefreshToken();
        var main = new MainWindowViewModel();
        // The view model starts on the splash, so the locator must map it to StartupView before
        // the switch happens.
        Assert.IsType<StartupView>(new ViewLocator().Build(main.CurrentView));

        await LauncherUi.Until(() => main.CurrentView is LoginViewModel);
        Assert.IsType<LoginView>(new ViewLocator().Build(main.CurrentView));
        // Reaching the sign-in screen is the expected path here and must not raise the error
        // dialog.
        Assert.False(ErrorDialogViewModel.Instance.Open);
    });

    [Fact]
    public Task System_check_gives_each_row_one_status() => LauncherUi.Run(async () =>
    {
        // The first lambda always allows changes; the other callbacks do nothing because this test
        // only reads the check results.
        var settings = new SettingsViewModel(() => true, () => { }, () => { }, _ => { });
        await settings.RunSystemCheckCommand.ExecuteAsync(null);

        Assert.True(settings.HasCheckResults);
        Assert.All(settings.CheckResults, row =>
        {
            // Exactly one of the three flags is set on each row, so a row is never both passed and
            // warned, or left with no status.
            Assert.Equal(1, new[] { row.IsPassed, row.IsWarning, row.IsFailed }.Count(flag => flag));
            // The label follows the flag in order: passed gives OK, warning gives CHECK, and
            // anything else gives PROBLEM.
            Assert.Equal(row.IsPassed ? "OK" : row.IsWarning ? "CHECK" : "PROBLEM", row.StatusLabel);
        });
        // Nothing is downloaded and no server answers here, so some checks fail and the summary says so.
        Assert.Contains(settings.CheckResults, row => row.IsFailed);
        Assert.EndsWith("need attention — see below.", settings.Status);
    });

    [Fact]
    public Task Repair_asks_first_then_deletes_only_the_downloaded_game_data() => LauncherUi.Run(async () =>
    {
        Directory.CreateDirectory(LauncherPaths.CacheDir);
        var archive = Path.Combine(LauncherPaths.CacheDir, AssembledLaunchPipeline.ContentArchiveFileName);
        var playerFile = Path.Combine(LauncherPaths.CacheDir, "notes.txt");
        // 2048 bytes is what makes the prompt below read 2.0 KB.
        File.WriteAllBytes(archive, new byte[2048]);
        File.WriteAllText(playerFile, "mine");
        // Starts false so the first repair attempt is refused as if the game were running.
        var canMutate = false;
        var refreshes = 0;
        // The first lambda decides whether files may be changed; the second counts the refreshes
        // that repair triggers.
        var settings = new SettingsViewModel(() => canMutate, () => refreshes++, () => { }, _ => { });

        settings.BeginRepairCommand.Execute(null);
        Assert.False(settings.RepairConfirmVisible);
        // While changes are blocked the confirmation never shows, and the status asks the player
        // to close the game.
        Assert.StartsWith("Close the game", settings.Status);

        canMutate = true;
        settings.BeginRepairCommand.Execute(null);
        Assert.True(settings.RepairConfirmVisible);
        Assert.Contains("2.0 KB", settings.RepairPrompt);
        Assert.True(File.Exists(archive));

        await settings.ConfirmRepairCommand.ExecuteAsync(null);
        Assert.False(File.Exists(archive));
        Assert.True(File.Exists(playerFile));
        // The player's own file in the same directory survives, and the refresh callback runs
        // exactly once after deleting.
        Assert.Equal(1, refreshes);

        settings.BeginRepairCommand.Execute(null);
        Assert.False(settings.RepairConfirmVisible);
        // With the archive gone, a second attempt finds nothing and skips the confirmation.
        Assert.StartsWith("Nothing to repair", settings.Status);
    });

    [Fact]
    public Task A_newer_launcher_build_is_staged_and_applied_on_restart_and_the_same_version_stages_nothing() => LauncherUi.Run(async () =>
    {
        var running = Path.Combine(Directory.CreateTempSubdirectory("self-update-").FullName, "launcher");
        File.WriteAllText(running, "running build");
        byte[] build = [1, 2, 3];
        // The build bytes are registered under the launcher binary prefix, so the manifest's file
        // name resolves to them.
        LauncherUi.Files["/" + ContentChannelPaths.LauncherBinaryPrefix + "launcher-99"] = build;
        // Writes a manifest listing one build for the current runtime identifier, with its size
        // and the lowercase hex SHA-256 of those bytes.
        void Publish(string version) => LauncherUi.Files["/launcher/launcher-manifest.json"] = JsonSerializer.SerializeToUtf8Bytes(new
        {
            version,
            builds = new Dictionary<string, object> { [GodotClientDownloader.ResolveRid()] = new { file = "launcher-99", size = 3, sha256 = Convert.ToHexStringLower(SHA256.HashData(build)) } },
        });
        var updates = new LauncherUpdateService(UpdateTarget.Raw(running));
        try
        {
            // The manifest version carries no leading v, while tags do, as AvailableTag shows
            // below; the same version must stage nothing.
            Publish(AppConfig.LauncherVersion.TrimStart('v'));
            Assert.Equal(SelfUpdateCheckResult.UpToDate, await updates.CheckAsync());
            Assert.False(File.Exists(running + UpdateTarget.StagedSuffix));

            Publish("99.0.0");
            Assert.Equal(SelfUpdateCheckResult.Staged, await updates.CheckAsync());
            Assert.Equal("v99.0.0", updates.AvailableTag);
            // Staging leaves the running file untouched; nothing changes until the update is
            // applied.
            Assert.Equal("running build", File.ReadAllText(running));
        }
        finally
        {
            // The launcher's own update service may check later in this run; it must find nothing newer.
            LauncherUi.Files.Remove("/launcher/launcher-manifest.json");
        }

        // Applying writes the staged bytes over the running file and keeps the old content next to
        // it under the superseded suffix.
        updates.ApplyIfStaged();
        Assert.Equal(build, File.ReadAllBytes(running));
        Assert.Equal("running build", File.ReadAllText(running + UpdateTarget.SupersededSuffix));
    });
}

/*
 * Tests for the launcher's account flow through its view models, run inside LauncherUi.Run with
 * fake accounts and a record of the server calls. One test signs in, signs out and signs in as
 * another account, then uses sign-out-everywhere; the other links a legacy character with a
 * limited number of password attempts. The state these tests set is static and shared, so each one
 * seeds what it needs first.
 */
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Utilities;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Tests.Launcher;

/// <summary>
/// xUnit runs tests in the same collection one at a time. These tests share static state:
/// LauncherUi's tables, the error dialog singleton, the stored credential and the process
/// environment.
/// </summary>
[Collection("Launcher")]
public class AccountTests
{
    [Fact]
    public Task Signing_in_after_a_sign_out_shows_only_the_new_account_and_both_sign_outs_end_the_session() => LauncherUi.Run(async () =>
    {
        // A do-nothing xdg-open script is put first on PATH, so opening a browser through it
        // succeeds without a real browser.
        var browser = Directory.CreateTempSubdirectory("browser-").FullName;
        File.WriteAllText(Path.Combine(browser, "xdg-open"), "#!/bin/sh\n");
        File.SetUnixFileMode(Path.Combine(browser, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
        Environment.SetEnvironmentVariable("PATH", browser + ":" + Environment.GetEnvironmentVariable("PATH"));
        LauncherUi.Accounts["tester"] = ["Aria", "Brann"];
        LauncherUi.Accounts["second"] = ["Wren"];
        LauncherUi.Calls.Clear();
        // Starting with no stored refresh token makes the main window open on the login view.
        Token.DeleteRefreshToken();
        var main = new MainWindowViewModel();
        await LauncherUi.Until(() => main.CurrentView is LoginViewModel);
        var login = (LoginViewModel)main.CurrentView!;

        // BrowserAccount decides which account the browser sign-in completes as.
        LauncherUi.BrowserAccount = "tester";
        await login.LoginCommand.ExecuteAsync(null);
        var game = Assert.IsType<GameViewModel>(main.CurrentView);
        await LauncherUi.Until(() => game.Characters.Select(c => c.Name).SequenceEqual(["Aria", "Brann"]));

        // Signing out must return to the same login view instance, call revoke and clear the
        // stored credential.
        await game.LogoutCommand.ExecuteAsync(null);
        Assert.Same(login, main.CurrentView);
        Assert.Contains("POST /auth/revoke", LauncherUi.Calls);
        Assert.Null(LauncherCredential.Default.TryRead());

        LauncherUi.BrowserAccount = "second";
        // The second sign-in is expected to reuse the existing GameViewModel, now holding the new
        // profile.
        await login.LoginCommand.ExecuteAsync(null);
        Assert.Same(game, main.CurrentView);
        Assert.Equal("second", game.Profile.Username);
        await LauncherUi.Until(() => game.Characters.Select(c => c.Name).SequenceEqual(["Wren"]));

        // Sign-out-everywhere calls revoke-all, clears the credential and empties the character
        // list.
        await game.Settings.ConfirmSignOutEverywhereCommand.ExecuteAsync(null);
        Assert.Same(login, main.CurrentView);
        Assert.Contains("POST /auth/revoke-all", LauncherUi.Calls);
        Assert.Null(LauncherCredential.Default.TryRead());
        Assert.Empty(game.Characters);
        // The first sign-in's content prepare found no release here and opened the error dialog.
        ErrorDialogViewModel.Instance.ResetForTests();
    });

    [Fact]
    public Task Linking_refuses_a_wrong_password_with_the_attempts_left_and_links_with_the_right_one() => LauncherUi.Run(async () =>
    {
        LauncherUi.Accounts["linker"] = ["Cora"];
        LauncherUi.LinkAttemptsLeft = 3;
        // A stored refresh token for the account lets the view model load its characters without a
        // sign-in.
        Token.WriteRefreshToken("linker");
        var game = new GameViewModel(new RemoteUserProfile.UserProfile("linker", "linker"), new AssembledLaunchPipeline());
        await LauncherUi.Until(() => game.Characters.Count == 1);
        game.ShowLinkCommand.Execute(null);
        game.LinkUsername = LauncherUi.LegacyName;

        game.LinkPassword = "wrong";
        await game.VerifyCredentialsCommand.ExecuteAsync(null);
        // One wrong password out of 3 attempts leaves 2, and no confirmation is shown.
        Assert.Equal("Wrong username or password. (2 attempts remaining)", game.LinkStatusMessage);
        Assert.False(game.ShowConfirmation);

        game.LinkPassword = LauncherUi.LegacyPassword;
        await game.VerifyCredentialsCommand.ExecuteAsync(null);
        Assert.Equal(LauncherUi.LegacyName, game.PendingCharacter.Name);
        // Confirming closes the link panel and adds the linked character after the existing one.
        await game.ConfirmLinkCommand.ExecuteAsync(null);
        Assert.False(game.LinkOpen);
        Assert.Equal(["Cora", LauncherUi.LegacyName], game.Characters.Select(c => c.Name));
    });
}

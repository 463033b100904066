/*
 * Runs the sign-in flow. The login command opens the system browser at a Discord authorisation URL
 * carrying a fresh random state value, then polls the account service's status endpoint with that
 * state every two seconds. An OK answer stores the refresh token from its JSON body, sets Status
 * to Complete and awaits the handler given to SetLoginHandler. IsLoggingIn blocks overlapping
 * attempts and is cleared however polling ends.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.Http.Json;
using Avalonia;
using Newtonsoft.Json;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.Input;
using AlteTro.Launcher.Utilities;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Reactive.Subjects;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Avalonia.Interactivity;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Services;

using System.Text.Json;
using System.Reactive.Linq;


namespace AlteTro.Launcher.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Moves from NotStarted (constructor) to Waiting on every poll, then to Complete on an OK
        /// answer or Error on a caught exception.
        /// </summary>
        public enum SignupStatus
        {
            NotStarted,
            Waiting,
            Complete,
            Error
        }

        /// <summary>
        /// Only refresh_token is read; Newtonsoft maps it by property name, so it must match the
        /// JSON key exactly.
        /// </summary>
        private class StatusCheckResponse
        {
            public string refresh_token { get; set; }
        }

        private SignupStatus _status;
        public SignupStatus Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        private bool _isLoggingIn;
        public bool IsLoggingIn
        {
            get => _isLoggingIn;
            set => SetProperty(ref _isLoggingIn, value);
        }

        public IAsyncRelayCommand LoginCommand { get; }

        private Func<Task>? onLogin;

        // How long one sign-in waits for the browser before the button can be pressed again.
        private static readonly TimeSpan SignInTimeout = TimeSpan.FromMinutes(10);

        // The Discord application the account service authorises.
        private const string DiscordClientId = "YOUR_DISCORD_CLIENT_ID";

        /// <summary>
        /// The redirect URI is escaped because it is a full URL nested inside this query string;
        /// the state parameter is appended per attempt when the browser is opened.
        /// </summary>
        private static string AuthUrl =>
            "https://discord.com/oauth2/authorize?client_id=" + DiscordClientId
            + "&response_type=code&redirect_uri="
            + Uri.EscapeDataString(AppConfig.ServiceApiBaseUrl + "/auth/redirect")
            + "&scope=identify";

        public LoginViewModel()
        {
            Status = SignupStatus.NotStarted;
            LoginCommand = new AsyncRelayCommand(ExecuteLoginAsync);
        }

        /// <summary>
        /// Picks 64 characters, each from a 62-symbol alphabet via the cryptographic generator
        /// (upper bound exclusive, so indices 0..61), giving about 381 bits.
        /// </summary>
        private static string GenerateState()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var result = new char[64];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = chars[RandomNumberGenerator.GetInt32(0, chars.Length)];
            }
            return new string(result);
        }

        /// <summary>
        /// Each call replaces the previous handler; with none set, sign-in ends once the token is
        /// stored.
        /// </summary>
        public void SetLoginHandler(Func<Task> onLogin) => this.onLogin = onLogin;

        private async Task ExecuteLoginAsync()
        {
            if (IsLoggingIn)
            {
                return;
            }

            try
            {
                IsLoggingIn = true;
                // A new state per attempt ties this browser authorisation to the polling that
                // follows.
                var state = GenerateState();

                // UseShellExecute lets the OS open the URL in the default browser rather than
                // treating it as an executable.
                Process.Start(new ProcessStartInfo { FileName = $"{AuthUrl}&state={state}", UseShellExecute = true });

                // Poll every two seconds until a check returns true; that ends the wait. A check
                // returns true on success and on any handled failure. A non-OK response returns
                // false and keeps the loop polling, until SignInTimeout has passed (the player
                // closed the browser without finishing), so the sign-in button works again.
                await Observable.Interval(TimeSpan.FromSeconds(2))
                    .Select(_ => Observable.FromAsync(() => CheckAuthStatus(state)))
                    .Concat()
                    .TakeUntil(result => result)
                    .Take(SignInTimeout)
                    .LastOrDefaultAsync();
            }
            finally
            {
                // Runs also when Process.Start throws or the timeout ends polling, so the button
                // never stays locked.
                IsLoggingIn = false;
            }
        }

        private async Task<bool> CheckAuthStatus(string state)
        {
            Status = SignupStatus.Waiting;

            try
            {
                using var httpClient = HttpClientFactory.Create();
                // The state is sent unescaped; it holds only letters and digits, so no escaping is
                // needed.
                var statusCheckResponse = await httpClient.GetAsync($"{AppConfig.ServiceApiBaseUrl}/auth/status?state={state}");

                // Any other status leaves Status at Waiting and returns false, so polling
                // continues.
                if (statusCheckResponse.StatusCode == HttpStatusCode.OK)
                {
                    var content = await statusCheckResponse.Content.ReadAsStringAsync();
                    var statusResponse = JsonConvert.DeserializeObject<StatusCheckResponse>(content);
                    Token.WriteRefreshToken(statusResponse.refresh_token);

                    Status = SignupStatus.Complete;
                    try
                    {
                        if (onLogin != null) { await onLogin(); }
                    }
                    catch (Exception ex)
                    {
                        // The account was verified and a session is stored; only
                        // the profile step failed.
                        App.Logger?.Log($"Profile loading failed during login, but authentication succeeded: {ex}", LogLevel.Warning);
                        await ErrorMessageBox.ShowAsync(ex, ErrorSites.SignInProfileFailed, false);
                    }
                    // Returns true even when the profile step failed, since the token is already
                    // stored.
                    return true;
                }

                return false;
            }
            catch (UnauthorizedAccessException)
            {
                // Ends polling; a retry needs a new button press and therefore a new state.
                Status = SignupStatus.Error;
                await ErrorMessageBox.ShowAsync(PlayerFacingError.Of(
                    FailureKind.PermissionDenied,
                    ErrorSites.SignInProtectedDirectory,
                    $"{nameof(UnauthorizedAccessException)} while writing the refresh token"));
                return true;
            }
            catch (Exception e)
            {
                // Network, parsing or other failures also stop polling instead of retrying.
                Status = SignupStatus.Error;
                App.Logger?.Log($"Login status check against {AppConfig.ServiceApiBaseUrl} failed: {e}", LogLevel.Error);
                await ErrorMessageBox.ShowAsync(e, ErrorSites.SignInStatusCheckFailed);
                return true;
            }
        }
    }
}

using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Threading;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Models;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.Utilities;
using Microsoft.Extensions.Configuration;
using RemoteUserProfile = AlteTro.Launcher.Utilities.RemoteUserProfile;
using Token = AlteTro.Launcher.Utilities.Token;


namespace AlteTro.Launcher.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private class AccessTokenResponse { public string? access_token { get; set; } }

        // The running launcher polls for a newly published build, so a session
        // left open across a release learns about it without a restart.
        private static readonly TimeSpan UpdatePollInterval = TimeSpan.FromMinutes(5);

        private object? _currentView;
        public object? CurrentView
        {
            get => _currentView;
            set => SetProperty(ref _currentView, value);
        }

        private LoginViewModel? loginView;
        private GameViewModel? gameView;

        private Timer? _updatePollTimer;
        private int _pollFailures;
        private readonly ILaunchPipeline _pipeline = new AssembledLaunchPipeline();
        // Serializes launcher preparation (startup vs. retry vs. the update poll),
        // so concurrent requests skip instead of racing each other.
        private readonly SemaphoreSlim _prepareGate = new SemaphoreSlim(1, 1);

        private const int MIN_STARTUP_DELAY = 3_000;

        public MainWindowViewModel()
        {
            Initialize();
        }

        private void InitLoginView()
        {
            if (loginView != null) return;

            App.Logger.Log("Initializing login view", LogLevel.Info);
            loginView = new LoginViewModel();

            loginView.SetLoginHandler(async () =>
            {
                var profile = await RemoteUserProfile.FetchAsync();

                await Dispatcher.UIThread.InvokeAsync(() =>
                {
                    InitGameView(profile);
                    gameView!.Profile = profile;
                    CurrentView = gameView;
                });
            });
        }
        private void InitGameView(RemoteUserProfile.UserProfile profile)
        {
            // The view is built once. Later sign-ins reuse it and load the new account's data, and
            // polling is started only once.
            if (gameView != null)
            {
                _ = gameView.LoadInitialDataAsync();
                return;
            }

            App.Logger.Log("Initializing game view", LogLevel.Info);
            gameView = new GameViewModel(profile, _pipeline);

            // The login view is kept, so signing out goes back to it without building it again.
            gameView.SetLogoutHandler(() => 
            {
                CurrentView = loginView;
            });

            gameView.SetClientClosedHandler(() =>
            {
                // A launched client was in the foreground; catch up on content
                // updated in the meantime.
                UpdateClientInBackground();
            });

            gameView.SetContentRefreshHandler(() => UpdateClientInBackground());

            // Prepare now and keep preparing in the background so the running
            // launcher tracks every newly published build.
            UpdateClientInBackground();
            StartPeriodicUpdatePolling();
            // Advisory: nothing is gated on the launcher self-update check.
            CheckForLauncherUpdateInBackground();
        }

        private async Task CheckForLauncherUpdateInBackground()
        {
            var service = App.LauncherUpdates;
            if (service == null) return;

            var outcome = await service.CheckAsync().ConfigureAwait(false);
            if (outcome != SelfUpdateCheckResult.Staged)
            {
                return;
            }

            // The tag is shown only when the check reports that an update is staged.
            await Dispatcher.UIThread.InvokeAsync(() => gameView!.LauncherUpdateTag = service.AvailableTag);
        }

        private void StartPeriodicUpdatePolling()
        {
            // A second call replaces the running timer instead of adding another one.
            _updatePollTimer?.Dispose();
            // The first poll fires one interval after start. Its period is infinite, so each poll
            // schedules the next one itself.
            _updatePollTimer = new Timer(async _ => await PollForUpdateAsync().ConfigureAwait(false),
                null, UpdatePollInterval, Timeout.InfiniteTimeSpan);
        }

        private async Task PollForUpdateAsync()
        {
            bool failed = false;
            try
            {
                // Cheap pipeline availability check; only when it reports
                // something newly available do we run the full prepare.
                if (gameView?.CanMutateContent() == true && await _pipeline.UpdateAvailableAsync())
                {
                    App.Logger.Log("[update-poll] a newer release is available; updating.", LogLevel.Info);
                    // A failed prepare counts toward the backoff, the same as an exception from
                    // the check.
                    failed = !await UpdateClientInBackground();
                }
                else
                {
                    // Only a check that completes without finding anything new resets the failure
                    // count. A successful update leaves the count where it was.
                    _pollFailures = 0;
                }
            }
            catch (Exception ex)
            {
                App.Logger.Log($"[update-poll] poll failed: {ex}", LogLevel.Error);
                failed = true;
            }
            finally
            {
                // Back off after consecutive failures, with jitter so launchers
                // do not poll in lockstep.
                if (failed) _pollFailures++;
                try
                {
                    // The timer is one-shot, so it is re-armed only after this poll finishes and
                    // polls never overlap. If the timer was disposed in the meantime, re-arming is
                    // skipped.
                    _updatePollTimer?.Change(NextPollDelay(), Timeout.InfiniteTimeSpan);
                }
                catch (ObjectDisposedException) { }
            }
        }

        private TimeSpan NextPollDelay()
        {
            // The exponent is capped at 4. Over 5 minutes this gives 5, 10, 20, 40, then at most
            // 80 minutes, plus 0 to 59 seconds of jitter.
            var backoff = UpdatePollInterval.Ticks * (long)Math.Pow(2, Math.Min(_pollFailures, 4));
            return TimeSpan.FromTicks(backoff) + TimeSpan.FromSeconds(Random.Shared.Next(0, 60));
        }

        private async Task<bool> UpdateClientInBackground()
        {
            // Startup prepare, the update poll, and the post-exit / retry
            // refreshes can all call this concurrently. Skip (not queue) a
            // request while one is running.
            if (!await _prepareGate.WaitAsync(0))
            {
                App.Logger.Log("Client update already in progress; skipping duplicate request.", LogLevel.Info);
                return true;
            }

            var ok = true;
            try
            {
                // While a launched client is running, content is left untouched. That counts as
                // success.
                if (!gameView!.CanMutateContent())
                {
                    App.Logger.Log("Client update skipped: a launched client is still running.", LogLevel.Info);
                    return true;
                }
                gameView.PrepareInFlight = true;
                UiInvoke(() => gameView.ApplyProgress(ProgressView.Cleared));
                await _pipeline.PrepareAsync(new LaunchProgress(view =>
                    UiInvoke(() => gameView.ApplyProgress(view))));
            }
            catch (LaunchPipelineException failure)
            {
                ok = false;
                await ErrorMessageBox.ShowAsync(failure.Error);
            }
            catch (Exception ex)
            {
                ok = false;
                App.Logger.Log($"Error while updating client: {ex}", LogLevel.Error);
            }
            finally
            {
                ClearProgressText();
                // The finally also runs when this returns early, so PrepareInFlight is reset and
                // the gate is released on every path.
                gameView!.PrepareInFlight = false;
                _prepareGate.Release();
            }

            return ok;
        }

        /// <summary>
        /// Post queues the update without waiting, so progress reports never block the pipeline.
        /// </summary>
        internal static void UiInvoke(Action update) =>
            Dispatcher.UIThread.Post(update);

        private void ClearProgressText() => UiInvoke(gameView!.ClearProgressText);

        private void Initialize()
        {
            App.Logger.Log("Activating startup view while we check what state the launcher is in.", LogLevel.Info);
            CurrentView = new StartupViewModel();
            var started = Stopwatch.StartNew();

            _ = Task.Run(async () =>
            {
                try
                {
                    // Do not completely block future profile retrievals, but the remote validation/profile load
                    // is a reasonably important bit before letting them use the launcher.
                    var profile = await RemoteUserProfile.FetchAsync().ConfigureAwait(false);
                    
                    // This runs on a worker thread, not the UI thread.
                    InitGameView(profile);
                    // The login view is also built on this path, so the logout handler has a view
                    // to return to.
                    InitLoginView();

                    // Enforce a minimum splash duration
                    long elapsed = started.ElapsedMilliseconds;
                    // Pads the splash to at least 3000 ms. For example, after 1200 ms of loading
                    // it waits another 1800 ms. If loading took longer, it waits 0.
                    await Task.Delay(Math.Max(0, MIN_STARTUP_DELAY - (int)elapsed));
                   
                    await Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        CurrentView = gameView;
                    });
                }
                // No stored session is available: send the player to sign in.
                catch (Token.RefreshTokenUnavailableException)
                {
                    InitLoginView();
                    long elapsed = started.ElapsedMilliseconds;
                    await Task.Delay(Math.Max(0, MIN_STARTUP_DELAY - (int)elapsed));
                    await Dispatcher.UIThread.InvokeAsync(() =>
                    {
                        CurrentView = loginView;
                    });
                }
                catch (HttpRequestException ex)
                {
                    // Network errors for users that can't connect. The stored refresh token
                    // was not rejected, so it is kept (retryable).
                    App.Logger.Log($"Error while initializing launcher: {ex}", LogLevel.Error);
                    await ErrorMessageBox.ShowAsync(ex, ErrorSites.StartupServiceUnreachable);
                }
                catch (Token.InvalidRefreshToken)
                {
                    // The rejected token is deleted so the next start does not try it again. On
                    // this path and the network-error path no view replaces the startup view.
                    Token.DeleteRefreshToken();
                    await ErrorMessageBox.ShowAsync(PlayerFacingError.Of(
                        FailureKind.SessionExpired,
                        ErrorSites.StartupSessionExpired,
                        "stored refresh token was rejected by the account server"));
                }
                catch (Exception ex)
                {
                    App.Logger.Log($"Unknown error while initializing launcher: {ex}", LogLevel.Error);
                    await ErrorMessageBox.ShowAsync(ex, ErrorSites.StartupUnexpected);
                }
            });
        }
    }
}

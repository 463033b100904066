using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.Input;
using AlteTro.Launcher.Utilities;
using static AlteTro.Launcher.Utilities.RemoteUserProfile;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.Observables;
using AlteTro.Launcher.Core;

namespace AlteTro.Launcher.ViewModels
{
    public class GameViewModel : ViewModelBase
    {
        public const string CharactersTab = "CHARACTERS";
        public const string AchievementsTab = "ACHIEVEMENTS";

        private string _selectedTab = CharactersTab;
        private bool _eulaOpen;
        private bool _linkOpen;
        private bool _settingsOpen;
        private UserProfile _profile;
        private ProgressView _progress = ProgressView.Cleared;
        /// <summary>
        /// Empty means no staged launcher update. Any non-empty tag opens the update gate and
        /// blocks Play.
        /// </summary>
        private string _launcherUpdateTag = "";
        // Reentrancy guard for the Play path: true while the content pipeline is
        // preparing files, so a prepare never overlaps a launch.
        private bool _prepareInFlight;
        private System.Threading.Timer _searchDebounceTimer;
        private System.Action onLogout;
        // Fires when the last game client process exits, so the launcher can
        // resume update checking.
        private System.Action onClientClosed;
        private System.Action onContentRefreshRequested;
        /// <summary>
        /// Number of running game clients. It is changed only through Interlocked, because the exit
        /// monitor runs on thread-pool threads.
        /// </summary>
        private int _liveClientCount;
        private IDisposable _characterUpdateSubscription;
        private IDisposable _newsUpdateSubscription;
        public IAsyncRelayCommand LogoutCommand { get; }
        public IAsyncRelayCommand LaunchGameCommand { get; }
        public IRelayCommand<string> SelectTabCommand { get; }
        public IRelayCommand ShowEulaCommand { get; }
        public IRelayCommand CloseEulaCommand { get; }

        /// <summary>
        /// Currently selected tab (CHARACTERS or ACHIEVEMENTS).
        /// </summary>
        public string SelectedTab
        {
            get => _selectedTab;
            set
            {
                // Only on a real change are the two derived tab flags re-raised.
                if (SetProperty(ref _selectedTab, value))
                {
                    OnPropertyChanged(nameof(CharactersTabSelected));
                    OnPropertyChanged(nameof(AchievementsTabSelected));
                }
            }
        }

        public bool CharactersTabSelected => SelectedTab == CharactersTab;
        public bool AchievementsTabSelected => SelectedTab == AchievementsTab;

        /// <summary>
        /// Whether the EULA modal overlay is open.
        /// </summary>
        public bool EulaOpen
        {
            get => _eulaOpen;
            set
            {
                if (SetProperty(ref _eulaOpen, value))
                {
                    OnPropertyChanged(nameof(ModalOpen));
                }
            }
        }

        /// <summary>
        /// Whether the Link Character modal overlay is open.
        /// </summary>
        public bool LinkOpen
        {
            get => _linkOpen;
            set
            {
                if (SetProperty(ref _linkOpen, value))
                {
                    OnPropertyChanged(nameof(ModalOpen));
                }
            }
        }

        /// <summary>
        /// Whether the Settings modal overlay is open.
        /// </summary>
        public bool SettingsOpen
        {
            get => _settingsOpen;
            set
            {
                if (SetProperty(ref _settingsOpen, value))
                {
                    OnPropertyChanged(nameof(ModalOpen));
                }
            }
        }

        /// <summary>
        /// Whether any modal is currently open (EULA, Link, or Settings).
        /// Used to dim the main content when a modal is shown.
        /// </summary>
        public bool ModalOpen => EulaOpen || LinkOpen || SettingsOpen;

        public UserProfile Profile
        {
            get => _profile;
            set => SetProperty(ref _profile, value);
        }

        // A single "Play" label that never varies.
        public string PlayButtonLabel => "Play";

        public int UpdatePercentComplete => _progress.Percent;

        public string UpdateStatus => _progress.Status;

        public string UpdateStep => _progress.Step;

        public string UpdateDetail => _progress.Detail;

        public bool UpdateIndeterminate => _progress.Indeterminate;

        /// <summary>"Step label · what it's doing right now" for the download panel,
        /// falling back to the status alone outside of a step.</summary>
        public string UpdateStatusLine => string.IsNullOrEmpty(UpdateStep)
            ? UpdateStatus
            : UpdateStep + " · " + UpdateStatus;

        /// <summary>
        /// Whether the update status card is shown: only while the client is not ready
        /// and there is a status text.
        /// </summary>
        public bool ShowUpdateStatus => !ClientReady && !string.IsNullOrEmpty(UpdateStatus);

        /// <summary>
        /// Whether the detail line under the status card is shown.
        /// </summary>
        public bool ShowUpdateDetail => ShowUpdateStatus && !string.IsNullOrEmpty(UpdateDetail);

        /// <summary>
        /// Every Update* and readiness property reads _progress, so this is the only place that
        /// raises their change notifications.
        /// </summary>
        public void ApplyProgress(ProgressView view)
        {
            _progress = view;
            OnPropertyChanged(nameof(UpdatePercentComplete));
            OnPropertyChanged(nameof(UpdateStatus));
            OnPropertyChanged(nameof(UpdateStep));
            OnPropertyChanged(nameof(UpdateDetail));
            OnPropertyChanged(nameof(UpdateIndeterminate));
            OnPropertyChanged(nameof(UpdateStatusLine));
            OnPropertyChanged(nameof(ShowUpdateStatus));
            OnPropertyChanged(nameof(ShowUpdateDetail));
            OnPropertyChanged(nameof(ClientReady));
            OnPropertyChanged(nameof(CanPlay));
        }

        /// <summary>Clears the status/step/detail text without touching the percent,
        /// so leftover progress text does not sit stale on the screen.</summary>
        public void ClearProgressText()
        {
            // Copies the current view with only the text cleared. Percent, and therefore
            // ClientReady and CanPlay, stays the same.
            ApplyProgress(_progress with
            {
                Status = "",
                Step = "",
                Detail = "",
                Indeterminate = false,
            });
        }

        /// <summary>Tag of a staged launcher update waiting for a restart; empty
        /// when there is none. While set, Play is greyed out.</summary>
        public string LauncherUpdateTag
        {
            get => _launcherUpdateTag;
            set
            {
                // An unchanged tag returns early and raises nothing.
                if (!SetProperty(ref _launcherUpdateTag, value)) return;
                OnPropertyChanged(nameof(UpdateGateOpen));
                OnPropertyChanged(nameof(CanPlay));
                OnPropertyChanged(nameof(RestartBlocked));
            }
        }

        /// <summary>A launcher update is staged and waiting for a restart.</summary>
        public bool UpdateGateOpen => !string.IsNullOrEmpty(LauncherUpdateTag);

        public SettingsViewModel Settings { get; }

        public bool PrepareInFlight
        {
            get => _prepareInFlight;
            set
            {
                // Assigned and notified even when the value is unchanged. No change notification
                // is raised for PrepareInFlight itself; only restart availability is re-evaluated.
                _prepareInFlight = value;
                NotifyRestartAvailability();
            }
        }

        // Posted to the UI thread, because callers may be on a thread-pool thread
        // after an await.
        private void NotifyRestartAvailability()
        {
            if (RestartCommand is null) return; // not created yet
            Dispatcher.UIThread.Post(() =>
            {
                RestartCommand.NotifyCanExecuteChanged();
                OnPropertyChanged(nameof(RestartBlocked));
            });
        }

        /// <summary>
        /// True only when an update is staged but cannot be applied yet. For example, an update is
        /// staged while one client is still running.
        /// </summary>
        public bool RestartBlocked => UpdateGateOpen && !CanMutateContent();

        /// <summary>Content may only be changed while no client is alive and no
        /// prepare is mid-flight. Shared by the restart command and settings.</summary>
        public bool CanMutateContent() => !PrepareInFlight && _liveClientCount == 0;

        // Achievement search text
        private string _achievementSearchText = "";
        public string AchievementSearchText
        {
            get => _achievementSearchText;
            set
            {
                if (SetProperty(ref _achievementSearchText, value))
                {
                    // Debounce search filtering - dispose previous timer and create new one
                    _searchDebounceTimer?.Dispose();
                    // One-shot timer: the period is infinite. Each change replaces the pending
                    // timer, so filtering runs once, 150 ms after the last keystroke. The callback
                    // runs on a thread-pool thread, hence the post to the UI thread.
                    _searchDebounceTimer = new System.Threading.Timer(_ =>
                    {
                        Dispatcher.UIThread.Post(FilterAchievements);
                    }, null, TimeSpan.FromMilliseconds(150), System.Threading.Timeout.InfiniteTimeSpan);
                }
            }
        }

        // Observable collections
        public ObservableCollection<NewsItem> NewsItems { get; } = new ObservableCollection<NewsItem>();
        public ObservableCollection<CharacterItem> Characters { get; } = new ObservableCollection<CharacterItem>();
        public ObservableCollection<AchievementItem> Achievements { get; } = new ObservableCollection<AchievementItem>();
        public ObservableCollection<AchievementItem> FilteredAchievements { get; } = new ObservableCollection<AchievementItem>();

        /// <summary>
        /// Ready only at exactly UpdatePercentTotal. Any other percent, including one above it,
        /// counts as not ready.
        /// </summary>
        public bool ClientReady => _progress.Percent == UpdatePercentTotal;
        /// <summary>
        /// A staged launcher update blocks Play even when the client content is fully ready.
        /// </summary>
        public bool CanPlay => ClientReady && !UpdateGateOpen;

        private string _linkUsername = "";
        private string _linkPassword = "";
        private string _linkStatusMessage = "";
        private bool _linkStatusIsError;
        private bool _isLinkingInProgress;
        private bool _showConfirmation;
        private LinkableCharacter _pendingCharacter;
        private string _pendingLinkToken;

        public string LinkUsername
        {
            get => _linkUsername;
            set
            {
                if (SetProperty(ref _linkUsername, value))
                {
                    OnPropertyChanged(nameof(CanVerifyCredentials));
                }
            }
        }

        public string LinkPassword
        {
            get => _linkPassword;
            set
            {
                if (SetProperty(ref _linkPassword, value))
                {
                    OnPropertyChanged(nameof(CanVerifyCredentials));
                }
            }
        }

        public string LinkStatusMessage
        {
            get => _linkStatusMessage;
            set => SetProperty(ref _linkStatusMessage, value);
        }

        public bool LinkStatusIsError
        {
            get => _linkStatusIsError;
            set => SetProperty(ref _linkStatusIsError, value);
        }

        public bool IsLinkingInProgress
        {
            get => _isLinkingInProgress;
            set
            {
                if (SetProperty(ref _isLinkingInProgress, value))
                {
                    OnPropertyChanged(nameof(CanVerifyCredentials));
                    OnPropertyChanged(nameof(CanConfirmLink));
                }
            }
        }

        public bool ShowConfirmation
        {
            get => _showConfirmation;
            set
            {
                if (SetProperty(ref _showConfirmation, value))
                {
                    OnPropertyChanged(nameof(ShowCredentialsForm));
                    OnPropertyChanged(nameof(CanVerifyCredentials));
                    OnPropertyChanged(nameof(CanConfirmLink));
                }
            }
        }

        public bool ShowCredentialsForm => !ShowConfirmation;

        public LinkableCharacter PendingCharacter
        {
            get => _pendingCharacter;
            set => SetProperty(ref _pendingCharacter, value);
        }

        public bool CanVerifyCredentials =>
            !IsLinkingInProgress &&
            !ShowConfirmation &&
            !string.IsNullOrWhiteSpace(LinkUsername) &&
            !string.IsNullOrWhiteSpace(LinkPassword);

        public bool CanConfirmLink =>
            !IsLinkingInProgress &&
            ShowConfirmation;

        public IAsyncRelayCommand VerifyCredentialsCommand { get; }
        public IAsyncRelayCommand ConfirmLinkCommand { get; }
        public IRelayCommand CancelLinkCommand { get; }
        public IRelayCommand ShowLinkCommand { get; }
        public IRelayCommand ShowSettingsCommand { get; }
        public IRelayCommand CloseSettingsCommand { get; }
        public IRelayCommand RestartCommand { get; }

        private readonly ILaunchPipeline _pipeline;

        public GameViewModel(UserProfile profile, ILaunchPipeline pipeline)
        {
            _pipeline = pipeline;
            LogoutCommand = new AsyncRelayCommand(ExecuteLogoutAsync);
            LaunchGameCommand = new AsyncRelayCommand(ExecuteLaunchGameAsync);
            SelectTabCommand = new RelayCommand<string>(ExecuteSelectTab);
            ShowEulaCommand = new RelayCommand(() => EulaOpen = true);
            CloseEulaCommand = new RelayCommand(() => EulaOpen = false);
            // Reset on every open, so an earlier attempt's status or confirmation step is never
            // shown.
            ShowLinkCommand = new RelayCommand(() =>
            {
                ResetLinkingForm();
                LinkOpen = true;
            });
            VerifyCredentialsCommand = new AsyncRelayCommand(ExecuteVerifyCredentialsAsync);
            ConfirmLinkCommand = new AsyncRelayCommand(ExecuteConfirmLinkAsync);
            CancelLinkCommand = new RelayCommand(ExecuteCancelLink);
            // CanExecute reads CanMutateContent. It is re-queried only when
            // NotifyRestartAvailability runs, that is, when the prepare flag or the live client
            // count changes.
            RestartCommand = new RelayCommand(ExecuteRestart, CanMutateContent);
            // CanMutateContent is passed as a delegate, so settings see the current state on every
            // call rather than a snapshot.
            Settings = new SettingsViewModel(
                CanMutateContent,
                () => onContentRefreshRequested?.Invoke(),
                () => 
                {
                    SettingsOpen = false;
                    EndSession();
                    onLogout?.Invoke();
                },
                tag =>
                {
                    // Close settings and set the tag so Play announces the pending update.
                    SettingsOpen = false;
                    LauncherUpdateTag = tag;
                });
            ShowSettingsCommand = new RelayCommand(() =>
            {
                // Refreshed before opening, so the modal shows current state.
                Settings.Refresh();
                SettingsOpen = true;
            });
            CloseSettingsCommand = new RelayCommand(() => SettingsOpen = false);
            Profile = profile;
            // Prime the card to the ready percent so it does not paint 0% on entry;
            // ApplyProgress then drives it with reasons and live percentages.
            _progress = ProgressView.Cleared with { Percent = UpdatePercentTotal };
            // Not awaited. The constructor returns before any data is loaded, and the collections
            // fill later on the UI thread.
            LoadInitialDataAsync();
        }

        /// <summary>
        /// Loads initial data in parallel, and again for each later sign-in.
        /// Characters and achievements load together, news loads independently.
        /// </summary>
        public async Task LoadInitialDataAsync()
        {
            await ExecuteWithLoadingAsync(async () =>
            {
                // Load news independently
                var newsTask = InitializeNewsAsync();

                // Load characters and achievements together (they're related)
                var characterAchievementTask = InitializeCharactersAndAchievementsAsync();

                // Both tasks catch their own errors, so this await does not throw because of them.
                // Periodic updates start even if the initial loads failed.
                await Task.WhenAll(newsTask, characterAchievementTask);

                // Start periodic updates
                StartPeriodicUpdates();
            });
        }

        /// <summary>
        /// Loads characters and achievements together.
        /// </summary>
        private async Task InitializeCharactersAndAchievementsAsync()
        {
            try
            {
                var (charactersList, achievements) = await CharacterLoader.LoadCharactersAndAchievementsAsync();

                await Dispatcher.UIThread.InvokeAsync(() =>
                {
                    Characters.Clear();
                    foreach (var character in charactersList)
                        Characters.Add(character);
                    
                    UpdateAchievements(achievements);
                });
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Error initializing characters and achievements: {ex.Message}", LogLevel.Error);
            }
        }

        private void StartPeriodicUpdates()
        {
            StartPeriodicCharacterAndAchievementUpdates();
            StartPeriodicNewsUpdates();
        }

        /// <summary>
        /// Starts periodic updates for characters and achievements (every 30 seconds).
        /// </summary>
        private void StartPeriodicCharacterAndAchievementUpdates()
        {
            _characterUpdateSubscription?.Dispose();
            // SelectMany does not wait for the previous tick. A load slower than 30 seconds
            // overlaps the next one, and whichever UI update runs last wins.
            _characterUpdateSubscription = Observable
                .Interval(TimeSpan.FromSeconds(30))
                .SelectMany(async _ =>
                {
                    // Every error is caught inside, so the observable never faults. An error would
                    // end the Interval sequence, and Subscribe() has no error handler.
                    try
                    {
                        var (charactersList, achievements) = await CharacterLoader.LoadCharactersAndAchievementsAsync();

                        await Dispatcher.UIThread.InvokeAsync(() =>
                        {
                            // Characters are replaced wholesale each time, unlike achievements,
                            // which are merged in place.
                            Characters.Clear();
                            foreach (var character in charactersList)
                                Characters.Add(character);
                            
                            UpdateAchievements(achievements);
                        });
                    }
                    catch (Exception ex)
                    {
                        App.Logger.Log($"Error updating characters and achievements: {ex.Message}", LogLevel.Error);
                    }
                    // The value is discarded. It only gives SelectMany a result type.
                    return true;
                })
                .Subscribe();
        }

        private async Task InitializeNewsAsync()
        {
            try
            {
                var newsItems = await NewsLoader.LoadNewsAsync();
                if (newsItems == null) return;

                await Dispatcher.UIThread.InvokeAsync(() =>
                {
                    NewsItems.Clear();
                    foreach (var item in newsItems)
                        NewsItems.Add(item);
                });
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Error initializing news: {ex.Message}", LogLevel.Error);
            }
        }

        private void StartPeriodicNewsUpdates()
        {
            _newsUpdateSubscription?.Dispose();
            _newsUpdateSubscription = Observable
                .Interval(TimeSpan.FromMinutes(10))
                .SelectMany(async _ =>
                {
                    try
                    {
                        var newsItems = await NewsLoader.LoadNewsAsync();
                        // A null result keeps the news already shown.
                        if (newsItems == null) return true;

                        await Dispatcher.UIThread.InvokeAsync(() =>
                        {
                            NewsItems.Clear();
                            foreach (var item in newsItems)
                                NewsItems.Add(item);
                        });
                    }
                    catch (Exception ex)
                    {
                        App.Logger.Log($"Error updating news: {ex.Message}", LogLevel.Error);
                    }
                    return true;
                })
                .Subscribe();
        }

        private void FilterAchievements()
        {
            var filtered = SortAchievements(
                Achievements.Where(achievement =>
                {
                    // Apply search filter if there's any search text
                    if (!string.IsNullOrWhiteSpace(AchievementSearchText))
                    {
                        var searchTextLower = AchievementSearchText.ToLowerInvariant();
                        return achievement.Name.ToLowerInvariant().Contains(searchTextLower) ||
                               achievement.Description.ToLowerInvariant().Contains(searchTextLower);
                    }
                    return true;
                }));

            var newFilteredList = filtered.ToList();
            var currentIds = FilteredAchievements.Select(a => a.Id).ToList();
            var newIds = newFilteredList.Select(a => a.Id).ToList();

            // Same ids in the same order means nothing to do, and no collection events are raised.
            if (currentIds.SequenceEqual(newIds))
                return;

            // Walks backwards so that RemoveAt does not shift the indices still to be visited.
            for (int i = FilteredAchievements.Count - 1; i >= 0; i--)
            {
                if (!newIds.Contains(FilteredAchievements[i].Id))
                    FilteredAchievements.RemoveAt(i);
            }

            // The removals above leave only ids that appear in the new list. Walking i upward
            // places item i by insert or move, and slots before i are already final. The
            // collection ends in newFilteredList order, raising only the change events needed, so
            // existing item views are kept.
            for (int i = 0; i < newFilteredList.Count; i++)
            {
                var newAchievement = newFilteredList[i];
                int currentIndex = -1;
                for (int j = 0; j < FilteredAchievements.Count; j++)
                {
                    if (FilteredAchievements[j].Id == newAchievement.Id)
                    {
                        currentIndex = j;
                        break;
                    }
                }

                if (currentIndex == -1)
                {
                    FilteredAchievements.Insert(i, newAchievement);
                }
                else if (currentIndex != i)
                {
                    FilteredAchievements.Move(currentIndex, i);
                }
            }
        }

        /// <summary>
        /// Updates achievements with new data from server, updating existing items in place
        /// </summary>
        private void UpdateAchievements(List<AchievementItem> newAchievements)
        {
            var changed = false;

            // Remove achievements that no longer exist
            for (int i = Achievements.Count - 1; i >= 0; i--)
            {
                if (!newAchievements.Any(a => a.Id == Achievements[i].Id))
                {
                    Achievements.RemoveAt(i);
                    changed = true;
                }
            }

            // Update existing achievements and add new ones
            foreach (var newAchievement in newAchievements)
            {
                // Items are matched by Id. Existing objects are updated field by field instead of
                // replaced, so anything bound to them stays attached.
                var existing = Achievements.FirstOrDefault(a => a.Id == newAchievement.Id);
                if (existing != null)
                {
                    // Update existing achievement properties
                    if (existing.Name != newAchievement.Name)
                    {
                        existing.Name = newAchievement.Name;
                        changed = true;
                    }
                    if (existing.Description != newAchievement.Description)
                    {
                        existing.Description = newAchievement.Description;
                        changed = true;
                    }
                    if (existing.DisplayOrder != newAchievement.DisplayOrder)
                    {
                        existing.DisplayOrder = newAchievement.DisplayOrder;
                        changed = true;
                    }
                    if (existing.CurrentProgress != newAchievement.CurrentProgress)
                    {
                        existing.CurrentProgress = newAchievement.CurrentProgress;
                        changed = true;
                    }
                    if (existing.TotalProgress != newAchievement.TotalProgress)
                    {
                        existing.TotalProgress = newAchievement.TotalProgress;
                        changed = true;
                    }
                    if (existing.CompletedAt != newAchievement.CompletedAt)
                    {
                        existing.CompletedAt = newAchievement.CompletedAt;
                        changed = true;
                    }
                    if (existing.LastUpdated != newAchievement.LastUpdated)
                    {
                        existing.LastUpdated = newAchievement.LastUpdated;
                        changed = true;
                    }
                }
                else
                {
                    Achievements.Add(newAchievement);
                    changed = true;
                }
            }

            var sortedNewIds = SortAchievements(newAchievements).Select(a => a.Id).ToList();
            var currentIds = Achievements.Select(a => a.Id).ToList();

            // Once removals and additions are done, Achievements holds exactly the new ids. Only a
            // different order causes the Clear-and-refill.
            if (!sortedNewIds.SequenceEqual(currentIds))
            {
                // Sorts the merged items in Achievements rather than newAchievements. The existing
                // objects keep their identity, and only their order is rebuilt.
                var sortedList = SortAchievements(Achievements).ToList();
                Achievements.Clear();
                foreach (var achievement in sortedList)
                    Achievements.Add(achievement);
                changed = true;
            }

            // In-place field changes also count, since progress or DisplayOrder changes can move
            // an item in the filtered order.
            if (changed)
            {
                FilterAchievements();
            }
        }

        /// <summary>
        /// Incomplete achievements come first, then higher ProgressPercentage, then lower
        /// DisplayOrder. For example: incomplete at 80%, incomplete at 20%, then completed ones.
        /// Items with equal keys keep their input order.
        /// </summary>
        private static IOrderedEnumerable<AchievementItem> SortAchievements(IEnumerable<AchievementItem> achievements)
        {
            return achievements
                .OrderBy(a => a.IsComplete ? 1 : 0)
                .ThenByDescending(a => a.ProgressPercentage)
                .ThenBy(a => a.DisplayOrder);
        }

        public void SetLogoutHandler(Action onLogout)
        {
            this.onLogout = onLogout;
        }

        public void SetClientClosedHandler(Action onClientClosed)
        {
            this.onClientClosed = onClientClosed;
        }

        public void SetContentRefreshHandler(Action onContentRefreshRequested)
        {
            this.onContentRefreshRequested = onContentRefreshRequested;
        }

        /// <summary>
        /// Both sign-outs end the session the same way: refreshes stop, modals close and the
        /// account's characters and achievements are dropped.
        /// </summary>
        private void EndSession()
        {
            // Clean up timers before logout
            _characterUpdateSubscription?.Dispose();
            _newsUpdateSubscription?.Dispose();
            _searchDebounceTimer?.Dispose();

            // Close linking modal
            ResetLinkingForm();
            LinkOpen = false;
            EulaOpen = false;
            Characters.Clear();
            Achievements.Clear();
            FilteredAchievements.Clear();
        }

        private async Task ExecuteLogoutAsync()
        {
            EndSession();

            // Revoke the refresh token on the server and delete it locally.
            var revoked = await Token.RevokeAndDeleteRefreshTokenAsync();
            // Called before any error is shown, so sign-out completes on this side whether or not
            // the server confirmed the revocation.
            onLogout?.Invoke();

            // The logout has already happened; this only reports that the server
            // did not confirm the token revocation.
            if (!revoked)
                await ErrorMessageBox.ShowAsync(PlayerFacingError.Of(
                    FailureKind.SignOutIncomplete,
                    ErrorSites.SignOutNotConfirmed,
                    "refresh-token revocation was not confirmed by the server"));
        }

        private void ExecuteRestart()
        {
            // Enabled only when the state is safe, but a UI binding is not the
            // last line of defense: re-check before restarting into anything.
            if (!CanMutateContent())
            {
                App.Logger.Log("Restart ignored: the game is still running or content is being prepared.", LogLevel.Info);
                return;
            }
            App.Logger.Log($"[self-update] restart requested for {LauncherUpdateTag}.", LogLevel.Info);
            App.RestartForUpdate();
        }

        private async Task ExecuteLaunchGameAsync()
        {
            // Entry gate: a launch must not overlap a content prepare. Re-checked here
            // because a UI binding is not the last line of defense.
            if (PrepareInFlight)
            {
                App.Logger.Log("Launch ignored: a content prepare is still running.", LogLevel.Info);
                return;
            }
            // Play is bound to CanPlay, but a staged launcher update must still block
            // a launch even if the binding lags.
            if (UpdateGateOpen || (App.LauncherUpdates?.UpdateReady ?? false))
            {
                App.Logger.Log("Launch ignored: a launcher update is staged and waiting for a restart.", LogLevel.Info);
                return;
            }
            LaunchSpec launch;
            try
            {
                // One decision point for the client that launches.
                launch = _pipeline.ResolveLaunch();
            }
            catch (LaunchPipelineException thrown)
            {
                App.Logger.Log($"Launch pipeline could not resolve a client: {thrown}", LogLevel.Error);
                await ErrorMessageBox.ShowAsync(thrown.Error);
                return;
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Launch pipeline could not resolve a client: {ex}", LogLevel.Error);
                await ErrorMessageBox.ShowAsync(ex, ErrorSites.LaunchNotResolvable);
                return;
            }
            App.Logger.Log("Attempting to launch client: " + launch.ExecutablePath, LogLevel.Info);

            // This check gives the player a specific message. If the file disappears before
            // Process.Start, the failure lands in the generic catch below.
            if (!File.Exists(launch.ExecutablePath))
            {
                App.Logger.Log("Client executable not found! Aborting.", LogLevel.Error);
                await ErrorMessageBox.ShowAsync(PlayerFacingError.Of(
                    FailureKind.InstallDamaged,
                    ErrorSites.LaunchExecutableMissing,
                    $"client executable not found at {launch.ExecutablePath}"));
                return;
            }

            try
            {
                // UseShellExecute must stay false. Otherwise the ArgumentList and Environment set
                // below are not applied to the child process.
                var startInfo = new ProcessStartInfo
                {
                    FileName = launch.ExecutablePath,
                    UseShellExecute = false
                };

                // Give the client its own log file in the launcher's log directory.
                ClientExitReport.PruneOldLogs(App.Logger.LogDirectory);
                string clientLogPath = ClientExitReport.LogPathIn(
                    App.Logger.LogDirectory,
                    DateTime.UtcNow);
                foreach (string arg in ClientExitReport.LogFileArguments(clientLogPath))
                    startInfo.ArgumentList.Add(arg);
                // Curated, not inherited: remove the keys that must not leak in from the
                // launcher's own environment, then add the resolved ones.
                foreach (string name in LaunchEnvironment.MustNotInherit)
                    startInfo.Environment.Remove(name);
                // A resolved value replaces an inherited one with the same key.
                foreach (var kvp in launch.Environment)
                    startInfo.Environment[kvp.Key] = kvp.Value;

                // The monitor below takes ownership of the process handle and disposes it
                // once the client exits.
                var process = Process.Start(startInfo);
                // Process.Start can return null without throwing. Then nothing is counted or
                // monitored, and no error is shown.
                if (process != null)
                {
                    // Liveness signal: content changes are blocked while a client is alive;
                    // MonitorClientForCloseAsync decrements the count again.
                    Interlocked.Increment(ref _liveClientCount);
                    NotifyRestartAvailability();
                    // The task is discarded on purpose. MonitorClientForCloseAsync catches its own
                    // exceptions, and the process handle belongs to it from here on.
                    _ = MonitorClientForCloseAsync(process, clientLogPath);
                }
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Failed to launch the client: {ex}", LogLevel.Error);
                await ErrorMessageBox.ShowAsync(ex, ErrorSites.LaunchProcessFailed);
            }
        }

        private async Task MonitorClientForCloseAsync(Process process, string clientLogPath)
        {
            // Started right after Process.Start returns, so the elapsed time approximates how long
            // the client ran before exiting.
            var lifetime = Stopwatch.StartNew();
            try
            {
                using (process)
                {
                    // ConfigureAwait(false) lets everything after the wait run on a thread-pool
                    // thread. This is why NotifyRestartAvailability posts to the UI thread, and
                    // why onClientClosed is called off the UI thread.
                    await process.WaitForExitAsync().ConfigureAwait(false);
                    ReportClientExit(process, lifetime.Elapsed, clientLogPath);
                }
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Error while monitoring the client process: {ex.Message}", LogLevel.Error);
            }

            // Always decrement, even if the wait threw. Otherwise the count leaks upward
            // and content changes stay blocked for good.
            int remaining = Interlocked.Decrement(ref _liveClientCount);
            NotifyRestartAvailability();
            // Only the last exit counts. With two clients running, the first exit leaves remaining
            // at 1 and returns here, so onClientClosed fires once.
            if (remaining != 0) return;

            App.Logger.Log("Last game client closed; re-checking for updates.", LogLevel.Info);
            onClientClosed?.Invoke();
        }

        /// <summary>
        /// Static and called from a thread-pool thread, so it only logs and touches no view-model
        /// state.
        /// </summary>
        private static void ReportClientExit(Process process, TimeSpan lifetime, string clientLogPath)
        {
            // The exit code may not be readable if the process handle was lost or the
            // platform refused the status read.
            int? exitCode = null;
            // ExitCode throws if the exit status cannot be read, for example when the process
            // handle is no longer available.
            try { exitCode = process.ExitCode; }
            catch (Exception ex)
            {
                App.Logger.Log($"Could not read the client's exit code: {ex.Message}", LogLevel.Error);
            }

            bool abnormal = ClientExitReport.LooksLikeStartupFailure(exitCode, lifetime);
            App.Logger.Log(ClientExitReport.Describe(exitCode, lifetime, OperatingSystem.IsWindows()), abnormal ? LogLevel.Error : LogLevel.Info);

            // Only the abnormal end pays for the log read. A clean exit stays exactly one line.
            if (!abnormal) return;
            ErrorReport.LogTail tail = ClientExitReport.ReadClientLogTail(clientLogPath);
            App.Logger.Log(tail.Unavailable is { } reason
                ? $"[client] no log for this run at {clientLogPath} ({reason})."
                : $"[client] last lines of {clientLogPath}:{Environment.NewLine}{tail.Text}",
                LogLevel.Error);
        }

        private void ExecuteSelectTab(string tabName)
        {
            // Null or empty is ignored. Any other string is accepted as is, and then neither tab
            // flag is true.
            if (!string.IsNullOrEmpty(tabName))
                SelectedTab = tabName;
        }

        /// <summary>
        /// Verifies the entered username/password with the server.
        /// </summary>
        private async Task ExecuteVerifyCredentialsAsync()
        {
            // The command has no CanExecute, so this repeats the CanVerifyCredentials input check.
            if (string.IsNullOrWhiteSpace(LinkUsername) || string.IsNullOrWhiteSpace(LinkPassword))
                return;

            // Disables both verify and confirm while the request runs. The finally block clears
            // the flag on every path, including the null-result return.
            IsLinkingInProgress = true;
            LinkStatusMessage = "";
            LinkStatusIsError = false;

            try
            {
                var result = await CharacterLinkingClient.ValidateCredentialsAsync(LinkUsername, LinkPassword);

                if (result == null)
                {
                    LinkStatusMessage = "Failed to connect to the server. Please try again.";
                    LinkStatusIsError = true;
                    return;
                }

                if (result.Success)
                {
                    PendingCharacter = result.Character;
                    _pendingLinkToken = result.LinkToken;
                    ShowConfirmation = true;
                    LinkStatusMessage = "";
                }
                else
                {
                    LinkStatusIsError = true;
                    LinkStatusMessage = result.ErrorMessage ?? "Verification failed.";

                    if (result.AttemptsRemaining.HasValue)
                    {
                        LinkStatusMessage += $" ({result.AttemptsRemaining} attempts remaining)";
                    }
                    // A lockout replaces the whole message, including any attempts-remaining
                    // suffix. It only applies when the minute count is above zero.
                    if (result.LockoutMinutes.HasValue && result.LockoutMinutes > 0)
                    {
                        LinkStatusMessage = $"Account locked. Please try again in {result.LockoutMinutes} minutes.";
                    }
                }
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Error verifying credentials: {ex.Message}", LogLevel.Error);
                LinkStatusMessage = "An error occurred. Please try again.";
                LinkStatusIsError = true;
            }
            finally
            {
                IsLinkingInProgress = false;
            }
        }

        /// <summary>
        /// Confirms the link to the specified character.
        /// </summary>
        private async Task ExecuteConfirmLinkAsync()
        {
            // A confirm is only possible after a successful verify has stored a link token.
            if (string.IsNullOrEmpty(_pendingLinkToken))
                return;

            IsLinkingInProgress = true;
            LinkStatusMessage = "";
            LinkStatusIsError = false;

            try
            {
                // The password is sent again along with the token, which is why LinkPassword is
                // kept until the form is reset.
                var result = await CharacterLinkingClient.ConfirmLinkAsync(_pendingLinkToken, LinkPassword);

                if (result == null)
                {
                    LinkStatusMessage = "Failed to connect to the server. Please try again.";
                    LinkStatusIsError = true;
                    return;
                }

                if (result.Success)
                {
                    // Success! Refresh the characters list
                    await InitializeCharactersAndAchievementsAsync();
                    
                    // Reset and close modal
                    ResetLinkingForm();
                    LinkOpen = false;
                }
                else
                {
                    LinkStatusMessage = result.ErrorMessage ?? "Link confirmation failed.";
                    LinkStatusIsError = true;

                    // If token expired or invalid, go back to credentials form
                    if (result.ErrorCode == "TOKEN_INVALID" || result.ErrorCode == "TOKEN_EXPIRED")
                    {
                        ShowConfirmation = false;
                        _pendingLinkToken = null;
                        PendingCharacter = null;
                    }
                }
            }
            catch (Exception ex)
            {
                App.Logger.Log($"Error confirming link: {ex.Message}", LogLevel.Error);
                LinkStatusMessage = "An error occurred. Please try again.";
                LinkStatusIsError = true;
            }
            finally
            {
                IsLinkingInProgress = false;
            }
        }

        /// <summary>
        /// Cancels the linking process and closes the modal.
        /// </summary>
        private void ExecuteCancelLink()
        {
            ResetLinkingForm();
            LinkOpen = false;
        }

        /// <summary>
        /// Resets the linking form to initial state.
        /// </summary>
        private void ResetLinkingForm()
        {
            // Clears the token and the password along with the visible state, so no earlier
            // attempt carries over into the next opening.
            ShowConfirmation = false;
            _pendingLinkToken = null;
            PendingCharacter = null;
            LinkUsername = "";
            LinkPassword = "";
            LinkStatusMessage = "";
            LinkStatusIsError = false;
        }

        /// <summary>
        /// Percent at which the client counts as ready.
        /// </summary>
        public static int UpdatePercentTotal { get; } = 100;
    }
}

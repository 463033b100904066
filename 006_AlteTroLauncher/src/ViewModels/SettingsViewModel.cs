/*
 * Backs the settings screen with commands that the constructor binds to private handlers. Each
 * handler reports through the shared Status banner, except sign-out everywhere, which has its own
 * status line. The host supplies four callbacks: a check of whether content may change, a request
 * to rebuild game data, a signed-out notice, and an update-staged notice carrying the new tag.
 * Repair and sign-out each take two steps: a begin command that shows a confirmation, then a
 * confirm command that does the work. Awaits resume on the captured context, so bound properties
 * are set from there afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Observables;
using AlteTro.Launcher.Services;
using AlteTro.Launcher.Utilities;

namespace AlteTro.Launcher.ViewModels;

/// <summary>
/// The launcher's settings surface: downloaded game data and log locations, repair, system checks, update
/// checks, and sign-out everywhere. Repair actions are gated on <c>canMutateContent</c>, so nothing here
/// rips files out from under a running game or updater.
/// </summary>
public sealed class SettingsViewModel : ViewModelBase {
    // Shared busy-gate message for the repair actions.
    private const string BusyMessage = "Close the game and wait for any update to finish first.";

    /// <summary>
    /// Queried at confirm time as well as at begin, because the game or an updater may start while
    /// the prompt is open.
    /// </summary>
    private readonly Func<bool> _canMutateContent;
    private readonly Action _requestContentRefresh;
    private readonly Action _onSignedOut;
    private readonly Action<string> _onUpdateStaged;
    private bool _repairConfirmVisible;
    private bool _checkRunning;
    private bool _hasCheckResults;

    public SettingsViewModel(Func<bool> canMutateContent, Action requestContentRefresh, Action onSignedOut,
        Action<string> onUpdateStaged) {
        _canMutateContent = canMutateContent;
        _requestContentRefresh = requestContentRefresh;
        _onSignedOut = onSignedOut;
        _onUpdateStaged = onUpdateStaged;

        OpenLogFolderCommand = new RelayCommand(() => Reveal(App.Logger.LogDirectory));
        OpenGameDataFolderCommand = new RelayCommand(() => Reveal(LauncherPaths.CacheDir));
        RunSystemCheckCommand = new AsyncRelayCommand(ExecuteRunSystemCheckAsync);
        BeginRepairCommand = new RelayCommand(ExecuteBeginRepair);
        CancelRepairCommand = new RelayCommand(() => RepairConfirmVisible = false);
        ConfirmRepairCommand = new AsyncRelayCommand(ExecuteConfirmRepairAsync);
        CheckForUpdatesCommand = new AsyncRelayCommand(ExecuteCheckForUpdatesAsync);
        // Opening or cancelling the confirmation clears any earlier outcome, so a stale error does
        // not linger beside it.
        BeginSignOutEverywhereCommand = new RelayCommand(() => {
            SignOutEverywhereStatus = null;
            SignOutEverywhereConfirmVisible = true;
        });
        CancelSignOutEverywhereCommand = new RelayCommand(() => {
            SignOutEverywhereStatus = null;
            SignOutEverywhereConfirmVisible = false;
        });
        ConfirmSignOutEverywhereCommand = new AsyncRelayCommand(ExecuteSignOutEverywhereAsync);
    }

    public bool SignOutEverywhereConfirmVisible {
        get => _signOutEverywhereConfirmVisible;
        private set => SetProperty(ref _signOutEverywhereConfirmVisible, value);
    }

    /// <summary>Outcome line for the sign-out-everywhere attempt (empty while confirming or idle).</summary>
    public string SignOutEverywhereStatus {
        get => _signOutEverywhereStatus;
        private set => SetProperty(ref _signOutEverywhereStatus, value);
    }

    /// <summary>
    /// On success the confirmation closes and the host's sign-out callback runs. On failure the
    /// confirmation stays open with an error line, so the player can retry. The revoked count is
    /// only logged.
    /// </summary>
    private async Task ExecuteSignOutEverywhereAsync() {
        SignOutEverywhereStatus = "Signing out on all devices…";
        try {
            int revoked = await Token.SignOutEverywhereAsync().ConfigureAwait(true);
            App.Logger.Log($"Signed out everywhere; server revoked {revoked} sign-in(s).", LogLevel.Info);
            SignOutEverywhereConfirmVisible = false;
            _onSignedOut?.Invoke();
        } catch (Exception ex) {
            App.Logger.Log($"Sign out everywhere failed: {ex}", LogLevel.Error);
            SignOutEverywhereStatus =
                "Couldn't reach the server — check your connection and try again. You're still signed in everywhere.";
        }
    }

    public bool RepairConfirmVisible {
        get => _repairConfirmVisible;
        set => SetProperty(ref _repairConfirmVisible, value);
    }

    public string RepairPrompt {
        get => _repairPrompt;
        set => SetProperty(ref _repairPrompt, value);
    }

    /// <summary>
    /// Inspects the cache only to size the prompt, with SystemCheck.Human formatting TotalBytes. An
    /// empty plan reports that there is nothing to repair and shows no confirmation.
    /// </summary>
    private void ExecuteBeginRepair() {
        if (!_canMutateContent()) {
            Status = BusyMessage;
            return;
        }
        ContentRepair.Plan plan = ContentRepair.Inspect(LauncherPaths.CacheDir);
        if (plan.Targets.Count == 0) {
            Status = "Nothing to repair — no downloaded game data was found.";
            return;
        }
        RepairPrompt = "This deletes " + SystemCheck.Human(plan.TotalBytes)
            + " of downloaded game data and downloads it again. That starts immediately and can take a while.";
        RepairConfirmVisible = true;
    }

    private async Task ExecuteConfirmRepairAsync() {
        RepairConfirmVisible = false;
        if (!_canMutateContent()) {
            Status = BusyMessage;
            return;
        }
        Status = "Repairing…";
        try {
            // The cache is inspected afresh instead of reusing the plan behind the prompt, so what
            // gets deleted reflects the folder at confirm time. Task.Run keeps the file work off
            // the calling thread.
            ContentRepair.Result result = await Task.Run(() => ContentRepair.Execute(ContentRepair.Inspect(LauncherPaths.CacheDir)))
                .ConfigureAwait(true);
            App.Logger.Log(
                $"[settings] repair removed {result.Removed} item(s), {result.BytesReclaimed} bytes; {result.Failures.Count} failure(s).",
                LogLevel.Info);
            // Partial failures still request a refresh, so whatever was removed is downloaded
            // again. The failure texts are joined into the banner with semicolons.
            Status = result.Failures.Count == 0
                ? "Removed " + SystemCheck.Human(result.BytesReclaimed) + ". Rebuilding game data now…"
                : "Partly repaired — " + string.Join("; ", result.Failures) + ". Rebuilding what's left…";
            // Not reached if Execute throws; in that case the banner shows a classified failure
            // headline instead.
            _requestContentRefresh();
        } catch (Exception ex) {
            Status = FailureCopy.HeadlineFor(FailureClassifier.Classify(ex));
            App.Logger.Log($"[settings] repair failed: {ex}", LogLevel.Error);
        }
    }

    public bool CheckRunning {
        get => _checkRunning;
        set => SetProperty(ref _checkRunning, value);
    }

    public bool HasCheckResults {
        get => _hasCheckResults;
        set => SetProperty(ref _hasCheckResults, value);
    }

    /// <summary>Results of the quick checks. Replaced on every run.</summary>
    public ObservableCollection<SystemCheckRow> CheckResults { get; } = new();

    private async Task ExecuteRunSystemCheckAsync() {
        // Guards against a second run while one is in progress. Earlier results are cleared before
        // the new run so the list never mixes runs.
        if (CheckRunning) {
            return;
        }
        CheckRunning = true;
        Status = "";
        CheckResults.Clear();
        HasCheckResults = false;
        try {
            using System.Net.Http.HttpClient http = Utilities.HttpClientFactory.Create(TimeSpan.FromSeconds(15));
            // The client has a 15-second timeout and is disposed after the check.
            // SystemCheck.RunAsync is started on the thread pool through Task.Run.
            IReadOnlyList<CheckResult> results = await Task.Run(() =>
                SystemCheck.RunAsync(
                    new SystemCheckContext(LauncherPaths.CacheDir, Environment.ProcessPath ?? "", AppConfig.ReleaseManifestUrl, AppConfig.ServiceApiHealthUrl),
                    http)).ConfigureAwait(true);
            foreach (CheckResult result in results) {
                // Pass maps to OK, Warn to CHECK and any other status to PROBLEM, with exactly one
                // of the three booleans set to match.
                CheckResults.Add(new SystemCheckRow(result.Name, result.Detail,
                    result.Status == CheckStatus.Pass ? "OK" : result.Status == CheckStatus.Warn ? "CHECK" : "PROBLEM",
                    result.Status == CheckStatus.Pass, result.Status == CheckStatus.Warn, result.Status == CheckStatus.Fail));
                App.Logger.Log($"[system-check] {result.Status}: {result.Name} — {result.Detail}", LogLevel.Info);
            }
            HasCheckResults = CheckResults.Count > 0;
            // Counts every non-Pass result. For example, one Warn and one Fail give "2 item(s)
            // need attention".
            int issues = 0;
            foreach (CheckResult result in results) {
                if (result.Status != CheckStatus.Pass) {
                    issues++;
                }
            }
            Status = issues == 0 ? "Everything looks good." : $"{issues} item(s) need attention — see below.";
        } catch (Exception ex) {
            Status = "Couldn't finish the system check: " + ex.Message;
            App.Logger.Log($"[settings] system check failed: {ex}", LogLevel.Warning);
        } finally {
            // Cleared in finally, so a check that throws does not leave the guard above blocking
            // every later run.
            CheckRunning = false;
        }
    }

    /// <summary>
    /// Re-checks for a launcher update now and stages it when one is
    /// available. Reports the outcome through <see cref="Status"/>; staging invokes the update-staged callback.
    /// </summary>
    private async Task ExecuteCheckForUpdatesAsync() {
        LauncherUpdateService service = App.LauncherUpdates;
        // With no update service the command does nothing, not even a status line.
        if (service == null) {
            return;
        }
        Status = "Checking for a launcher update…";
        SelfUpdateCheckResult result = await service.CheckAsync().ConfigureAwait(true);
        switch (result) {
            case SelfUpdateCheckResult.Staged:
                Status = "Launcher " + service.AvailableTag + " is ready — restart to apply it.";
                _onUpdateStaged?.Invoke(service.AvailableTag);
                break;
            case SelfUpdateCheckResult.Unappliable:
                Status = "A newer launcher is available but could not be installed on this machine. "
                    + "Download it manually from the website.";
                break;
            case SelfUpdateCheckResult.Skipped:
                Status = "A check is already running — give it a moment.";
                break;
            case SelfUpdateCheckResult.Failed:
                Status = "Could not check for updates. Try again in a minute.";
                break;
            // Any result not listed above, including the plain no-update outcome, reads as up to
            // date.
            default:
                Status = "The launcher is up to date.";
                break;
        }
    }

    public string Status {
        get => _status;
        // HasStatus is derived from Status, so its change is raised only when Status actually
        // changes.
        set {
            if (SetProperty(ref _status, value)) {
                OnPropertyChanged(nameof(HasStatus));
            }
        }
    }

    public bool HasStatus => !string.IsNullOrEmpty(Status);

    public IRelayCommand OpenLogFolderCommand { get; }
    public IRelayCommand OpenGameDataFolderCommand { get; }
    public IAsyncRelayCommand RunSystemCheckCommand { get; }
    public IRelayCommand BeginRepairCommand { get; }
    public IRelayCommand CancelRepairCommand { get; }
    public IAsyncRelayCommand ConfirmRepairCommand { get; }
    public IAsyncRelayCommand CheckForUpdatesCommand { get; }
    public IRelayCommand BeginSignOutEverywhereCommand { get; }
    public IRelayCommand CancelSignOutEverywhereCommand { get; }
    public IAsyncRelayCommand ConfirmSignOutEverywhereCommand { get; }

    private bool _signOutEverywhereConfirmVisible;

    private string _signOutEverywhereStatus;
    private string _repairPrompt = "";
    private string _status = "";

    /// <summary>
    /// Hides the repair prompt and re-derives the banner from the launcher's current location, warning
    /// when it sits somewhere read-only and so can't update itself.
    /// </summary>
    public void Refresh() {
        RepairConfirmVisible = false;
        // This replaces whatever banner an earlier action left; a writable location clears it to
        // empty.
        Status = LauncherSelfUpdate.CanWriteBeside(UpdateTarget.For(Environment.ProcessPath ?? ""))
            ? ""
            : "The launcher can't update itself: it's in a read-only location. Move it somewhere writable.";
    }

    // Reveal a folder through the platform's own file manager.
    private void Reveal(string dir) {
        try {
            // A null, empty or nonexistent path gives the not-found message. Launch exceptions are
            // caught and logged rather than thrown out of the command.
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir)) {
                Status = "Folder not found: " + dir;
                return;
            }

            // UseShellExecute hands the directory path to the operating system shell, which opens
            // it in its file browser instead of trying to run it.
            Process.Start(new ProcessStartInfo { FileName = dir, UseShellExecute = true });
        } catch (Exception ex) {
            Status = "Couldn't open the folder: " + ex.Message;
            App.Logger.Log("[settings] could not open '" + dir + "': " + ex.Message, LogLevel.Warning);
        }
    }
}

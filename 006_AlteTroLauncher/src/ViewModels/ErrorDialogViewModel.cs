using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading.Tasks;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.Services;

namespace AlteTro.Launcher.ViewModels;

/// <summary>
/// The blocking modal for player-facing launcher failures.
///
/// <para>The copy templates live in
/// <see cref="AlteTro.Launcher.Core.FailureCopy"/>.</para>
/// </summary>
public sealed class ErrorDialogViewModel : ViewModelBase
{
    /// <summary>The single shared instance.</summary>
    public static ErrorDialogViewModel Instance { get; } = new();

    /// <summary>How the blocking process ends: the default exits the launcher immediately. A
    /// seam only -- tests assert the closing outcome without killing the process.</summary>
    internal Action<int> ExitProcess { get; set; } = Environment.Exit;

    /// <summary>Where <c>error-&lt;reference&gt;.txt</c> is written for support: the logger's
    /// log directory. Null when the logger is unavailable. A seam only -- tests can point it
    /// at a temporary directory.</summary>
    internal Func<string?> ReportDirectory { get; set; } = () => App.Logger?.LogDirectory;

    /// <summary>The current live log, used only when the user explicitly asks to copy details.</summary>
    internal Func<string?> LogFilePath { get; set; } = () => App.Logger?.LogFilePath;

    private bool _open;
    private string _headline = "";
    private string _guidance = "";
    private bool _hasGuidance;
    private string _reference = "";
    private const string DefaultCopyLabel = "Copy details";
    private const string CopiedLabel = "Copied";
    private const string CopyFailedLabel = "Couldn't copy";
    private string _copyLabel = DefaultCopyLabel;
    private bool _terminal;
    private PlayerFacingError? _error;
    private DateTimeOffset _occurredAt;

    private ErrorDialogViewModel()
    {
        DismissCommand = new RelayCommand(Dismiss);
        CopyDetailsCommand = new AsyncRelayCommand(CopyDetailsAsync);
    }

    public IRelayCommand DismissCommand { get; }

    /// <summary>Copies the report to the clipboard and also saves it to the log folder. The
    /// clipboard write is injected through <see cref="ClipboardWriter"/>; when it is null the
    /// command still saves the file.</summary>
    public IAsyncRelayCommand CopyDetailsCommand { get; }
    public Func<string, Task>? ClipboardWriter { get; set; }

    public bool Open
    {
        get => _open;
        private set => SetProperty(ref _open, value);
    }

    public string Headline
    {
        get => _headline;
        private set => SetProperty(ref _headline, value);
    }

    public string Guidance
    {
        get => _guidance;
        private set => SetProperty(ref _guidance, value);
    }

    public bool HasGuidance
    {
        get => _hasGuidance;
        private set => SetProperty(ref _hasGuidance, value);
    }

    /// <summary>The per-event reference for correlating a report with a log line.</summary>
    public string Reference
    {
        get => _reference;
        private set => SetProperty(ref _reference, value);
    }

    /// <summary>"Copy details" until the user copies the report.</summary>
    public string CopyLabel
    {
        get => _copyLabel;
        private set => SetProperty(ref _copyLabel, value);
    }

    /// <summary>Shows the modal for one player-facing failure. While the modal is open, a new
    /// failure replaces it only when the new one is terminal and the shown one is not; otherwise
    /// it is ignored.</summary>
    public Task ShowAsync(PlayerFacingError error)
    {
        ArgumentNullException.ThrowIfNull(error);
        return Dispatcher.UIThread.InvokeAsync(() =>
        {
            // Drop the new failure when one is already open, unless the shown one is non-terminal
            // and the new one is terminal. A terminal error can therefore upgrade the modal, but
            // nothing ever downgrades or replaces a terminal one.
            if (Open && (_terminal || !error.Terminal))
            {
                return;
            }

            _error = error;
            _terminal = error.Terminal;
            // Stamp the time when the modal is shown, not when details are copied, so the report
            // carries when the failure surfaced.
            _occurredAt = DateTimeOffset.UtcNow;
            var copy = FailureCopy.For(error.Kind);
            Headline = copy.Headline;
            Guidance = copy.Guidance;
            // Blank or whitespace-only guidance hides the guidance section rather than showing an
            // empty one.
            HasGuidance = !string.IsNullOrWhiteSpace(copy.Guidance);
            Reference = error.Reference;
            // A new failure resets the label from a previous "Copied" or "Couldn't copy".
            CopyLabel = DefaultCopyLabel;
            Open = true;
        }).GetTask();
    }

    private async Task CopyDetailsAsync()
    {
        var error = _error;
        if (error is null)
        {
            return;
        }

        string report;
        try
        {
            var logPath = LogFilePath?.Invoke();
            // Read the log tail off the UI thread. ConfigureAwait(true) resumes on the UI thread
            // so the property setters below raise change notifications there.
            ErrorReport.LogTail tail = await Task.Run(
                () => ErrorReport.ReadLogTail(logPath, 60)).ConfigureAwait(true);
            report = ErrorReport.Compose(
                error,
                AppConfig.LauncherVersion,
                RuntimeInformation.OSDescription + " (" + RuntimeInformation.OSArchitecture.ToString() + ")",
                _occurredAt,
                tail);
        }
        catch (Exception ex)
        {
            // Any failure while reading the log or composing ends the copy without writing a file
            // or touching the clipboard.
            App.Logger?.Log($"[error-dialog] composing the report failed: {ex}", LogLevel.Warning);
            CopyLabel = CopyFailedLabel;
            return;
        }

        // Save the file before the clipboard write, so a failing or missing clipboard still leaves
        // a report for support.
        var savedTo = TryWriteReport(error, report);
        var copied = await TryCopyAsync(report).ConfigureAwait(true);
        // The dialog may have been dismissed or replaced while the log tail was read or the
        // clipboard written. Updating the label then would mislabel a different error, so only the
        // error this copy started with may change it.
        if (!ReferenceEquals(_error, error))
        {
            return;
        }

        // Prefer "Copied", then fall back to the saved file, and only report failure when neither
        // worked.
        CopyLabel = copied
            ? CopiedLabel
            : savedTo is not null ? "Saved to log folder" : CopyFailedLabel;
    }

    private async Task<bool> TryCopyAsync(string report)
    {
        if (ClipboardWriter is null)
        {
            App.Logger?.Log("[error-dialog] copy requested with no clipboard", LogLevel.Warning);
            return false;
        }
        try
        {
            await ClipboardWriter(report).ConfigureAwait(true);
            return true;
        }
        catch (Exception ex)
        {
            App.Logger?.Log($"[error-dialog] clipboard write failed: {ex}", LogLevel.Warning);
            return false;
        }
    }

    /// <summary>Writes the full report next to the launcher logs for support to collect;
    /// failures here are swallowed. Returns the written path, or null when it could not be
    /// written.</summary>
    private string? TryWriteReport(PlayerFacingError error, string report)
    {
        try
        {
            var directory = ReportDirectory?.Invoke();
            // When no log directory is available there is nowhere to save, so null makes the label
            // fall back to the failure text.
            if (string.IsNullOrWhiteSpace(directory))
            {
                return null;
            }

            Directory.CreateDirectory(directory);
            // The reference is part of the file name, so copying the same error again overwrites
            // the same file.
            var path = Path.Combine(directory, "error-" + error.Reference + ".txt");
            File.WriteAllText(path, report);
            App.Logger?.Log("[error-dialog] wrote " + path, LogLevel.Info);
            return path;
        }
        catch (Exception ex)
        {
            App.Logger?.Log($"[error-dialog] could not write the report: {ex}", LogLevel.Warning);
            return null;
        }
    }

    private void Dismiss()
    {
        // Clear the error before any exit, so a copy still in flight sees it has been superseded.
        Open = false;
        _error = null;
        // Read the terminal flag before clearing it. With the default Environment.Exit the process
        // ends here; a test seam returns instead and the flag is reset below.
        if (_terminal)
        {
            ExitProcess(1);
        }
        _terminal = false;
    }

    internal void ResetForTests()
    {
        Open = false;
        _terminal = false;
        _error = null;
        ClipboardWriter = null;
        CopyLabel = DefaultCopyLabel;
    }
}

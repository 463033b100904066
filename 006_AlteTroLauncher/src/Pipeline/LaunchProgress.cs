using AlteTro.Launcher.Core;
using AlteTro.Launcher.Services;

namespace AlteTro.Launcher.Pipeline;

/// <summary>Turns the pipeline's phase and byte reports into <see cref="ProgressView"/>s, logging its messages.
/// Each phase owns a slice of the bar; only <see cref="UpdatePhases.Ready"/> reaches 100 %.</summary>
public sealed class LaunchProgress(Action<ProgressView> onChange) : IProgressReporter
{
    private sealed record Slice(int From, int To, string Step, string Status, bool Indeterminate);

    private static readonly Dictionary<string, Slice> Slices = new()
    {
        [UpdatePhases.Checking] = new(0, 2, "Checking", "Looking for updates…", true),
        [UpdatePhases.Client] = new(2, 40, "Game client", "Downloading the game client…", false),
        [UpdatePhases.ClientVerify] = new(40, 45, "Game client", "Verifying the game client…", true),
        [UpdatePhases.Reuse] = new(45, 55, "Game content", "Reusing installed game files…", false),
        [UpdatePhases.Download] = new(55, 92, "Game content", "Downloading game content…", false),
        [UpdatePhases.Finalize] = new(92, 98, "Game content", "Verifying game content…", false),
        [UpdatePhases.Flush] = new(98, 99, "Game content", "Saving game content…", true),
        [UpdatePhases.Ready] = new(100, 100, "", "Ready to play", false),
    };

    private readonly Lock _gate = new();
    private ProgressView _view = ProgressView.Cleared;

    public void Info(string message)
    {
        App.Logger?.Log("[prepare] " + message, LogLevel.Info);
        Update(view => view with { Detail = message });
    }

    public void Warn(string message) => App.Logger?.Log("[prepare] " + message, LogLevel.Warning);

    public void Error(string message) => App.Logger?.Log("[prepare] " + message, LogLevel.Error);

    public void Phase(string phase)
    {
        if (Slices.TryGetValue(phase, out var slice))
            Update(_ => new ProgressView(slice.From, slice.Status, slice.Step, "", slice.Indeterminate));
    }

    public void Progress(string phase, long completed, long total)
    {
        if (!Slices.TryGetValue(phase, out var slice) || total <= 0)
            return;
        int percent = slice.From + (int)((slice.To - slice.From) * Math.Clamp((double)completed / total, 0, 1));
        // Byte reports can come thousands at a time; the card only changes when the percentage does.
        Update(view => view.Percent == percent && !view.Indeterminate ? view : view with
        {
            Percent = percent,
            Indeterminate = false,
            Detail = SystemCheck.Human(completed) + " of " + SystemCheck.Human(total),
        });
    }

    public void Detail(string detail) => Update(view => view with { Detail = detail });

    private void Update(Func<ProgressView, ProgressView> change)
    {
        // Reported under the lock so views from parallel workers reach the card in the order they were made.
        lock (_gate)
        {
            var next = change(_view);
            if (next == _view)
                return;
            _view = next;
            onChange(next);
        }
    }
}

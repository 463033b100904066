using AlteTro.Launcher.Core;

namespace AlteTro.Launcher.Pipeline;

/// <summary>Gets the game ready to play and says how to start it.</summary>
public interface ILaunchPipeline
{
    /// <summary>Brings client and content up to the current release; reports 100 % once playable.
    /// Failures arrive as <see cref="LaunchPipelineException"/>.</summary>
    Task PrepareAsync(LaunchProgress progress);

    /// <summary>Whether the published release differs from the one last prepared.</summary>
    Task<bool> UpdateAvailableAsync();

    /// <summary>The launch of the last prepare, when it succeeded; throws <see cref="LaunchPipelineException"/> when there is none.</summary>
    LaunchSpec ResolveLaunch();
}

public sealed record LaunchSpec(string ExecutablePath, IReadOnlyDictionary<string, string> Environment);

/// <summary>What the progress card shows.</summary>
public sealed record ProgressView(int Percent, string Status, string Step, string Detail, bool Indeterminate)
{
    public static ProgressView Cleared { get; } = new(0, "", "", "", false);
}

public sealed class LaunchPipelineException(PlayerFacingError error, Exception? inner = null)
    : Exception(error.Detail, inner)
{
    public PlayerFacingError Error { get; } = error;
}

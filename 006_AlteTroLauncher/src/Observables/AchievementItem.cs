using CommunityToolkit.Mvvm.ComponentModel;

namespace AlteTro.Launcher.Observables;

/// <summary>
/// One achievement with the player's progress. The merge updates these in place, so every setter
/// notifies, along with the values derived from it.
/// </summary>
public partial class AchievementItem : ObservableObject
{
    [ObservableProperty] public partial int Id { get; set; }
    [ObservableProperty] public partial string Name { get; set; } = "";
    [ObservableProperty] public partial int DisplayOrder { get; set; }
    [ObservableProperty] public partial DateTime LastUpdated { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProgressPercentage), nameof(Progress))]
    public partial int CurrentProgress { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProgressPercentage), nameof(Progress))]
    public partial int TotalProgress { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsComplete), nameof(ProgressPercentage), nameof(Progress), nameof(UnlockedText))]
    public partial DateTime? CompletedAt { get; set; }

    /// <summary>Never null: the server may omit it, and the search reads it.</summary>
    [System.Diagnostics.CodeAnalysis.AllowNull]
    public string Description
    {
        get => _description;
        set => SetProperty(ref _description, value ?? "");
    }
    private string _description = "";

    public bool IsComplete => CompletedAt.HasValue;

    /// <summary>Share done, 0 to 1; a completed achievement is 1.</summary>
    public double ProgressPercentage =>
        IsComplete ? 1 : TotalProgress > 0 ? Math.Clamp((double)CurrentProgress / TotalProgress, 0, 1) : 0;

    /// <summary>Share done, 0 to 100, for the progress bar.</summary>
    public double Progress => ProgressPercentage * 100;

    public string UnlockedText => CompletedAt is { } at ? "Unlocked " + at.ToString("d MMM yyyy", AppConfig.Culture) : "";
}

using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Threading.Tasks;

namespace AlteTro.Launcher.ViewModels;

public class ViewModelBase : ObservableObject {
    public static string BuildId => AppConfig.LauncherVersion;

    private bool _isLoading;

    /// <summary>
    /// Whether a long-running operation is in flight for this view-model.
    /// </summary>
    public bool IsLoading {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    /// <summary>
    /// Runs <paramref name="operation"/> with <see cref="IsLoading"/> raised, cleared when it finishes
    /// or throws. Exceptions propagate — callers decide what a failure means for their own state.
    /// </summary>
    protected async Task ExecuteWithLoadingAsync(Func<Task> operation) {
        try {
            IsLoading = true;
            await operation();
        } finally {
            IsLoading = false;
        }
    }

    /// <summary>
    /// Same contract as the non-generic overload, returning the operation's result.
    /// </summary>
    protected async Task<T> ExecuteWithLoadingAsync<T>(Func<Task<T>> operation) {
        try {
            IsLoading = true;
            return await operation();
        } finally {
            IsLoading = false;
        }
    }
}

using System;
using System.Threading.Tasks;
using AlteTro.Launcher.Core;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Launcher.Utilities;

/// <summary>
/// Launcher-wide entry for player-facing failures; everything funnels through
/// <see cref="ErrorDialogViewModel"/>.
/// </summary>
public static class ErrorMessageBox {
    /// <summary>
    /// All player-facing errors go to the single shared dialog instance.
    /// </summary>
    public static Task ShowAsync(PlayerFacingError error) {
        // The log line that the reference in a player's report points to.
        App.Logger?.Log($"[error] {error.Reference} {error.Kind}: {error.Detail}", Services.LogLevel.Error);
        return ErrorDialogViewModel.Instance.ShowAsync(error);
    }

    /// <summary>
    /// The code and terminal flag are passed to PlayerFacingError.From unchanged.
    /// </summary>
    public static Task ShowAsync(Exception ex, ErrorCode code, bool terminal = true)
        => ShowAsync(PlayerFacingError.From(ex, code, terminal));
}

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
    public static Task ShowAsync(PlayerFacingError error)
        => ErrorDialogViewModel.Instance.ShowAsync(error);

    /// <summary>
    /// The code and terminal flag are passed to PlayerFacingError.From unchanged.
    /// </summary>
    public static Task ShowAsync(Exception ex, ErrorCode code, bool terminal)
        => ShowAsync(PlayerFacingError.From(ex, code, terminal));
}

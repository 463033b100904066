/*
 * Builds the main window and points the shared error dialog's clipboard writer at this window's
 * clipboard.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Launcher.Views;

public partial class MainWindow : Window
{
    public MainWindow()
    {
        InitializeComponent();

        // A missing clipboard throws only when the writer is later called, not while the window is
        // being built.
        ErrorDialogViewModel.Instance.ClipboardWriter = async text =>
            await (Clipboard ?? throw new InvalidOperationException("no clipboard on this window")).SetTextAsync(text);
    }
}

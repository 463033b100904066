using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace AlteTro.Launcher.Views;

/// <summary>
/// Code-behind for the Settings view.
/// </summary>
public partial class SettingsView : UserControl
{
    public SettingsView()
    {
        // Builds the controls from SettingsView.axaml; none exist before this call.
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

/*
 * An Avalonia user control whose content comes from its XAML markup.
 */
using Avalonia.Controls;

namespace AlteTro.Launcher.Views;

public partial class CharactersView : UserControl
{
    public CharactersView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Loads that markup into this instance when the constructor runs.
    /// </summary>
    private void InitializeComponent()
    {
        global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
    }
}

/*
 * Avalonia user control code-behind whose constructor loads its layout from the matching XAML.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace AlteTro.Launcher.Views;

public partial class AchievementsView : UserControl
{
    public AchievementsView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}

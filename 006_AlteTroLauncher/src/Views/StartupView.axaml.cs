using Avalonia.Controls;

namespace AlteTro.Launcher.Views;

public partial class StartupView : UserControl
{
    public StartupView() => InitializeComponent();
}

using Avalonia.Controls;

namespace AlteTro.Launcher.Views;

public partial class GameView : UserControl
{
    public GameView() => InitializeComponent();
}

using Avalonia.Controls;

namespace AlteTro.Launcher.Views;

public partial class LoginView : UserControl
{
    public LoginView() => InitializeComponent();
}

/*
 * Code-behind for an Avalonia user control that builds itself from its XAML markup when
 * constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace AlteTro.Launcher.Views
{
    public partial class LinkCharacterView : UserControl
    {
        public LinkCharacterView()
        {
            // Children defined in markup exist only after this call, so any later constructor code
            // must follow it.
            InitializeComponent();
        }

        private void InitializeComponent() => AvaloniaXamlLoader.Load(this);
    }
}

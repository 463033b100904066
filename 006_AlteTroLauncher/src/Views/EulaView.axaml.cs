using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace AlteTro.Launcher.Views
{
    /// <summary>
    /// Read-only view of the Legends: Age of Chaos End User License Agreement,
    /// shown as a scrollable list of styled headings, paragraphs and list items.
    /// </summary>
    public partial class EulaView : UserControl
    {
        public EulaView()
        {
            // Loads EulaView.axaml, which holds all the agreement text and styles; without it the
            // view is empty.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}

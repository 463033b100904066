using Avalonia.Markup.Xaml;
using Avalonia.Styling;

namespace AlteTro.Launcher.Resources;

/// <summary>The launcher's style sheet: the tokens from the markup, the styles from their compiled form.</summary>
public partial class ElixirTheme : Styles
{
    public ElixirTheme()
    {
        AvaloniaXamlLoader.Load(this);
        ElixirThemeStyles.Populate(null!, this);
    }
}

/*
 * Finds a view by replacing every "ViewModel" in the full type name, so
 * AlteTro.Launcher.ViewModels.MainWindowViewModel becomes AlteTro.Launcher.Views.MainWindowView.
 */
using System;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Launcher;

public class ViewLocator : IDataTemplate
{
    public Control? Build(object? param)
    {
        if (param is null)
            return null;

        var name = param.GetType().FullName!.Replace("ViewModel", "View", StringComparison.Ordinal);
        var type = Type.GetType(name);

        if (type != null)
        {
            return (Control)Activator.CreateInstance(type)!;
        }

        // An unknown name yields a placeholder TextBlock instead of an exception.
        return new TextBlock { Text = "Not Found: " + name };
    }

    public bool Match(object? data)
    {
        return data is ViewModelBase;
    }
}

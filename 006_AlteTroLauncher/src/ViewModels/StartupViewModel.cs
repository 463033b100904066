/*
 * Empty view-model for startup; it carries only ViewModelBase's members.
 */
namespace AlteTro.Launcher.ViewModels;

public class StartupViewModel : ViewModelBase {
}

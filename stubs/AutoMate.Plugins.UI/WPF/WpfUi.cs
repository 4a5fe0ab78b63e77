// Stands in for AutoMate's plug-in SDK (WPF part): the UI kind that a WPF presentation serves.
namespace AutoMate.Plugins.UI.WPF
{
    public sealed class WpfUi
    {
    }
}

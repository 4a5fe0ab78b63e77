// Stands in for AutoMate's plug-in SDK (WPF part): a line of information text.
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class InfoText : TextBlock
    {
        public InfoText()
        {
            TextWrapping = TextWrapping.Wrap;
        }
    }
}

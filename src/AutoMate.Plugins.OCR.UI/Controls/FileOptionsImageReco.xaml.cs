/*
 * Code-behind for a WPF user control; construction only loads the companion XAML layout.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.OCR.UI.Controls
{
    public partial class FileOptionsImageReco : System.Windows.Controls.UserControl
    {
        public FileOptionsImageReco()
        {
            this.InitializeComponent();
        }
    }
}

/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.OCR.UI.Controls
{
    /// <summary>
    /// Interaction logic for FileOptionsFilterControl.xaml
    /// </summary>
    public partial class FileOptionsFilterControl : UserControl
    {
        public FileOptionsFilterControl()
        {
            // Builds the markup's elements; named fields stay null until this runs.
            InitializeComponent();
        }
    }
}

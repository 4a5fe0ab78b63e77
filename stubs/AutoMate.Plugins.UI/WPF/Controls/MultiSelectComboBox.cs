// Stands in for AutoMate's plug-in SDK (WPF part): a combo box of MultiSelectComboBoxItem entries, each
// with a check box; the marked entries are its selection.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using AutoMate.Plugins.Types;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class MultiSelectComboBox : System.Windows.Controls.ComboBox
    {
        public MultiSelectComboBox()
        {
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(nameof(MultiSelectComboBoxItem.IsSelected)));
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding(nameof(MultiSelectComboBoxItem.ItemText)));
            ItemTemplate = new DataTemplate { VisualTree = checkBox };
        }

        /// <summary>The entries marked.</summary>
        public List<MultiSelectComboBoxItem> SelectedItems =>
            ItemsSource?.OfType<MultiSelectComboBoxItem>().Where(i => i.IsSelected).ToList() ?? new List<MultiSelectComboBoxItem>();

        /// <summary>Marks the entries whose ItemValue is one of the values.</summary>
        public void SetSelectedItems(IEnumerable<object> values)
        {
            var wanted = values.Select(v => v.ToString()).ToList();
            foreach (var item in ItemsSource?.OfType<MultiSelectComboBoxItem>() ?? Enumerable.Empty<MultiSelectComboBoxItem>())
            {
                if (wanted.Contains(item.ItemValue.ToString()))
                    item.IsSelected = true;
            }
        }
    }
}

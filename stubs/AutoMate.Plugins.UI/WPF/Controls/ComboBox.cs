// Stands in for AutoMate's plug-in SDK (WPF part): a combo box whose SelectionChanged carries the old and new item.
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        public static new readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ComboBox));

        public new event RoutedPropertyChangedEventHandler<object> SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var old = e.RemovedItems.Count > 0 ? e.RemovedItems[0] : null;
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(old, SelectedItem, SelectionChangedEvent));
        }
    }
}

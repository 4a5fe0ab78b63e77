// Stands in for AutoMate's plug-in SDK (WPF part): a text box whose TextChanged carries the old and new text.
using System.Windows;
using System.Windows.Controls;

namespace AutoMate.Plugins.UI.WPF.Controls
{
    public class TextBox : System.Windows.Controls.TextBox
    {
        public static new readonly RoutedEvent TextChangedEvent = EventManager.RegisterRoutedEvent(
            "TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(TextBox));

        private string oldText = string.Empty;

        public new event RoutedPropertyChangedEventHandler<string> TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var old = oldText;
            oldText = Text;
            RaiseEvent(new RoutedPropertyChangedEventArgs<string>(old, Text, TextChangedEvent));
        }
    }
}

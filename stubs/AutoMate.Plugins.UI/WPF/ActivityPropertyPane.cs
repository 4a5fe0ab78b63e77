// Stands in for AutoMate's plug-in SDK (WPF part): the base of an activity editor, which the host shows
// inside an action's window and drives through three events.
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using AutoMate.Utilities.v11;

namespace AutoMate.Plugins.UI.WPF
{
    public class ActivityPropertyPane : UserControl
    {
        public event ActivityChangedEventHandler ActivityChanged;
        public event ActivityValidateEventHandler ActivityValidating;
        public event ActivityChangingEventHandler ActivityChanging;

        /// <summary>The action's window that holds this editor.</summary>
        public Window ActionWindow => Window.GetWindow(this);

        /// <summary>The host shows a step: hands the editor the step's binder.</summary>
        public void RaiseActivityChanged(ActivityBinder binder)
        {
            ActivityChanged?.Invoke(this, new ActivityChangedEventArgs { Binder = binder });
        }

        /// <summary>The host asks whether the editor's fields are complete.</summary>
        public bool RaiseActivityValidating()
        {
            var args = new ActivityValidateEventArgs();
            ActivityValidating?.Invoke(this, args);
            return args.IsValid;
        }

        /// <summary>The host asks the editor to write its fields into the step's parameters.</summary>
        public void RaiseActivityChanging(AmlParam parameters)
        {
            ActivityChanging?.Invoke(this, new ActivityChangingEventArgs { Parameters = parameters });
        }

        /// <summary>Shows the message at the control where the condition fails; returns the condition.</summary>
        public bool Validate(Control control, bool condition, string message)
        {
            if (control.ToolTip is ToolTip shown)
                shown.IsOpen = false;
            control.ToolTip = condition ? null : new ToolTip { Content = message, PlacementTarget = control, IsOpen = true };
            if (!condition)
                control.Focus();
            return condition;
        }

        /// <summary>Opens the help page of the given id in the browser.</summary>
        public void DisplayBrowserHelp(int helpId)
        {
            Process.Start(new ProcessStartInfo { FileName = InfoManager.GetBaseRedirectionUrl() + helpId, UseShellExecute = true });
        }
    }
}

// Stands in for AutoMate's plug-in SDK (WPF part): the events by which the host talks to an activity editor.
using System;

namespace AutoMate.Plugins.UI
{
    public delegate void ActivityChangedEventHandler(object sender, ActivityChangedEventArgs args);
    public delegate void ActivityValidateEventHandler(object sender, ActivityValidateEventArgs args);
    public delegate void ActivityChangingEventHandler(object sender, ActivityChangingEventArgs args);

    /// <summary>A step is shown: its binder, loaded from the step's parameters.</summary>
    public class ActivityChangedEventArgs : EventArgs
    {
        public ActivityBinder Binder { get; set; }
    }

    /// <summary>The host asks whether the editor's fields are complete.</summary>
    public class ActivityValidateEventArgs : EventArgs
    {
        public bool IsValid { get; set; } = true;
    }

    /// <summary>The host asks the editor to write its fields into the step's parameters.</summary>
    public class ActivityChangingEventArgs : EventArgs
    {
        public AmlParam Parameters { get; set; }
    }
}

// Stands in for AutoMate's plug-in SDK (WPF part): what an action's and an activity's presentation declare.
using System;
using System.Drawing;

namespace AutoMate.Plugins.UI
{
    /// <summary>How the host shows an action: its icons and the height of its window.</summary>
    public abstract class ActionPresentation
    {
        public abstract Icon ActionIcon16 { get; }
        public abstract Icon ActionIcon32 { get; }
        public abstract Icon ActionIcon48 { get; }
        public abstract Icon ActionIcon64 { get; }
        public abstract Icon ActionIconCombo { get; }
        public abstract string VectorDrawingBrush { get; }
        public virtual int DefaultWindowHeight => 480;
    }

    /// <summary>Names the action that a presentation presents.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActionPresentationAttribute : Attribute
    {
        public Type Presents { get; set; }
    }

    /// <summary>Names the activity that an editor presents; AutowireBinder lets the host bind the binder itself.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityPresentationAttribute : Attribute
    {
        public Type Presents { get; set; }
        public bool AutowireBinder { get; set; }
    }

    public static class IconHelper
    {
        public static Icon GetSize16(Icon icon) => new Icon(icon, 16, 16);
        public static Icon GetSize32(Icon icon) => new Icon(icon, 32, 32);
        public static Icon GetSize48(Icon icon) => new Icon(icon, 48, 48);
        public static Icon GetSize64(Icon icon) => new Icon(icon, 64, 64);
    }
}

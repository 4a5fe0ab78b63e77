// Stands in for AutoMate's plug-in SDK: what marks a plug-in's presentation for the host.
using System;

namespace AutoMate.Plugins
{
    /// <summary>Base of a plug-in's presentation, which the host looks for in a plug-in's UI assembly.</summary>
    public abstract class AmPresentation
    {
    }

    /// <summary>Names the UI kind (e.g. WpfUi) that a presentation serves.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginPresentationAttribute : Attribute
    {
        public Type Ui { get; set; }
    }

    /// <summary>Names the plug-in class that a presentation belongs to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginAttribute : Attribute
    {
        public Type DefinedBy { get; set; }
    }
}

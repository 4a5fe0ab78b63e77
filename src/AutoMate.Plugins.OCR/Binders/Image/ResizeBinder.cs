/*
 * Holds a resize step's settings: ResizeType has one member per way of sizing, and Width, Height,
 * Percentage and DiskSize are each kept as text alongside ImageBinder's file options.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ResizeBinder : ImageBinder
    {
        public ResizeType ResizeType { get => Get<ResizeType>(); set => Set(value); }
        public string Width { get => Get<string>(); set => Set(value); }
        public string Height { get => Get<string>(); set => Set(value); }
        public string Percentage { get => Get<string>(); set => Set(value); }
        public string DiskSize { get => Get<string>(); set => Set(value); }
    }
}

/*
 * Holds a screen capture step's settings, each kept under its property's name by the base binder's
 * Get and Set: the CaptureType, the window title, a rectangle as text, the destination file and
 * the dataset.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class CaptureScreenBinder : ActivityBinder
    {
        public CaptureType CaptureType { get => Get<CaptureType>(); set => Set(value); }
        /// <summary>The title of the window to capture.</summary>
        public string Desktop { get => Get<string>(); set => Set(value); }
        public string X { get => Get<string>(); set => Set(value); }
        public string Y { get => Get<string>(); set => Set(value); }
        public string Width { get => Get<string>(); set => Set(value); }
        public string Height { get => Get<string>(); set => Set(value); }
        public string DestinationImage { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// This is its own flag rather than ImageBinder's OverwriteIfExist, because this binder
        /// derives from ActivityBinder directly.
        /// </summary>
        public bool OverwriteLocalFile { get => Get<bool>(); set => Set(value); }
        public string Dataset { get => Get<string>(); set => Set(value); }
    }
}

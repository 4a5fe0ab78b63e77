using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class CaptureScreenBinder : ActivityBinder
    {
        public CaptureType CaptureType { get => Get<CaptureType>(); set => Set(value); }
        /// <summary>The title of the window to capture.</summary>
        public string Desktop { get => Get<string>(); set => Set(value); }
        public int X { get => Get<int>(); set => Set(value); }
        public int Y { get => Get<int>(); set => Set(value); }
        public int Width { get => Get<int>(); set => Set(value); }
        public int Height { get => Get<int>(); set => Set(value); }
        public string DestinationImage { get => Get<string>(); set => Set(value); }
        public bool OverwriteLocalFile { get => Get<bool>(); set => Set(value); }
        public string Dataset { get => Get<string>(); set => Set(value); }
    }
}

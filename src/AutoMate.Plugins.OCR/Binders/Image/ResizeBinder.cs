using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ResizeBinder : ImageBinder
    {
        public ResizeType ResizeType { get => Get<ResizeType>(); set => Set(value); }
        public int Width { get => Get<int>(); set => Set(value); }
        public int Height { get => Get<int>(); set => Set(value); }
        public int Percentage { get => Get<int>(); set => Set(value); }
        public int DiskSize { get => Get<int>(); set => Set(value); }
    }
}

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class CropBinder : ImageBinder
    {
        public int Top { get => Get<int>(); set => Set(value); }
        public int Left { get => Get<int>(); set => Set(value); }
        public int Width { get => Get<int>(); set => Set(value); }
        public int Height { get => Get<int>(); set => Set(value); }
    }
}

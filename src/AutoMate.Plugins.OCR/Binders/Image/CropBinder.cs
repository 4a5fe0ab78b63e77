/*
 * Holds a crop step's rectangle (Top, Left, Width, Height) as text, while the files and their
 * options come from ImageBinder.
 */
namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class CropBinder : ImageBinder
    {
        public string Top { get => Get<string>(); set => Set(value); }
        public string Left { get => Get<string>(); set => Set(value); }
        public string Width { get => Get<string>(); set => Set(value); }
        public string Height { get => Get<string>(); set => Set(value); }
    }
}

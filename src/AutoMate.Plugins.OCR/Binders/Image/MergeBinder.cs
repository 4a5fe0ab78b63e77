/*
 * Adds a second source image to the shared image file settings.
 */
namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class MergeBinder : ImageBinder
    {
        public string SourceImage2 { get => Get<string>(); set => Set(value); }
    }
}

/*
 * Adds the target image format to the shared source and destination file settings.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ConvertBinder : ImageBinder
    {
        public ConvertType ConvertType { get => Get<ConvertType>(); set => Set(value); }
    }
}

/*
 * Adds the exact-copy option and a result variable to the shared OCR settings.
 */
namespace AutoMate.Plugins.OCR.Binders.OCR
{
    public class GetTextBinder : OCRBinder
    {
        public bool ExactCopy { get => Get<bool>(); set => Set(value); }
        public string ResultVariable { get => Get<string>(); set => Set(value); }
    }
}

/*
 * Adds a filter with a match-case option and a dataset to the shared OCR settings.
 */
namespace AutoMate.Plugins.OCR.Binders.OCR
{
    public class GetLinesBinder : OCRBinder
    {
        public string Filter { get => Get<string>(); set => Set(value); }
        public bool MatchCase { get => Get<bool>(); set => Set(value); }
        public string Dataset { get => Get<string>(); set => Set(value); }
    }
}

/*
 * Holds the settings of a step that looks for a needle image inside a haystack image: the
 * tolerance as text, the dataset, and which point of the match is given.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ImageRecognizeBinder : ActivityBinder
    {
        public string HaystackImage { get => Get<string>(); set => Set(value); }
        public string NeedleImage { get => Get<string>(); set => Set(value); }
        public string Tolerance { get => Get<string>(); set => Set(value); }
        public string Dataset { get => Get<string>(); set => Set(value); }
        public SearchBitmapPosition SearchBitmapPosition { get => Get<SearchBitmapPosition>(); set => Set(value); }
        /// <summary>
        /// It derives from ActivityBinder, not ImageBinder, so it declares these flags itself and
        /// has no destination file.
        /// </summary>
        public bool IfNewerThan { get => Get<bool>(); set => Set(value); }
        public bool IfOlderThan { get => Get<bool>(); set => Set(value); }
    }
}

/*
 * Holds the settings of a step that puts an overlay onto an image. InsertType says whether the
 * overlay is an image or a string, and OverlayImage or OverlayString holds it, with the font
 * settings (Font, Size, Color, FontStyle) and the position settings (OverlayImagePosition, Top,
 * Left, TopPad, LeftPad) alongside ImageBinder's file options.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class InsertBinder : ImageBinder
    {
        public InsertType InsertType { get => Get<InsertType>(); set => Set(value); }
        public OverlayImagePosition OverlayImagePosition { get => Get<OverlayImagePosition>(); set => Set(value); }
        public string OverlayImage { get => Get<string>(); set => Set(value); }
        public string OverlayString { get => Get<string>(); set => Set(value); }
        /// <summary>The font family's name.</summary>
        public string Font { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Size, like Top, Left, TopPad and LeftPad, is kept as text, not as a number.
        /// </summary>
        public string Size { get => Get<string>(); set => Set(value); }
        /// <summary>The colour's name, one of System.Windows.Media.Colors.</summary>
        public string Color { get => Get<string>(); set => Set(value); }
        public FontStyleType FontStyle { get => Get<FontStyleType>(); set => Set(value); }
        public string Top { get => Get<string>(); set => Set(value); }
        public string Left { get => Get<string>(); set => Set(value); }
        public string TopPad { get => Get<string>(); set => Set(value); }
        public string LeftPad { get => Get<string>(); set => Set(value); }
    }
}

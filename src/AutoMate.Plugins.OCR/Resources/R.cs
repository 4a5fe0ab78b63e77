/*
 * Supplies the plug-in's user-facing text as fixed English strings and loads its two action icons
 * from resources embedded in the assembly. Every member is an expression-bodied property, so
 * nothing is cached: each read returns the string again or builds a new Icon through LoadIcon. One
 * message takes a format argument, and two are meant to be joined.
 */
using System.Drawing;

namespace AutoMate.Resources.Plugins.OCR
{
    /// <summary>The OCR plug-in's messages and icons. The two action icons are blank placeholders.</summary>
    public static class R
    {
        /// <summary>
        /// Each read runs LoadIcon again, so every access builds a separate Icon object from the
        /// embedded resource.
        /// </summary>
        public static Icon ActionImage => LoadIcon("ActionImage");
        public static Icon ActionOcr => LoadIcon("ActionOcr");

        /// <summary>
        /// Each message is a constant sentence with no placeholders, apart from InfoGhostScript_f
        /// below.
        /// </summary>
        public static string ErrorSourceImageEmpty => "Enter the source image.";
        public static string ErrorDestinationImageEmpty => "Enter the destination image.";
        public static string ErrorHaystackImageeEmpty => "Enter the image to search in.";
        public static string ErrorneedleImageEmpty => "Enter the image to search for.";
        public static string ErrorImageNotLoaded => "The image could not be loaded.";
        public static string ErrorOcrFailed => "Text recognition failed.";
        public static string ErrorOCRMissingImage => "Enter the image.";
        public static string ErrorOCRMissingValidImage => "The image does not exist.";
        public static string ErrorOCRMissingTop => "Enter the top.";
        public static string ErrorOCRMissingLeft => "Enter the left.";
        public static string ErrorOCRMissingWidth => "Enter the width.";
        public static string ErrorOCRMissingHeight => "Enter the height.";
        public static string ErrorOCRMissingPage => "Enter the page.";
        public static string ErrorOCRMissingLanguage => "Choose at least one language.";
        public static string ErrorOCRMissingDataset => "Enter the dataset.";
        public static string ErrorOCRMissingResultVariable => "Choose the variable for the result.";
        public static string ErrorOCRMissingtxtLeftPad => "Enter the left padding.";
        public static string ErrortxtTopPadMissingTop => "Enter the top padding.";
        public static string ErrortxtWidthMissing => "Enter the width.";
        public static string ErrortxtHightMissing => "Enter the height.";
        public static string ErrortxtPercentageMissing => "Enter the percentage.";
        public static string ErrortxtDiskSizeMissing => "Enter the size on disk.";
        public static string ErrortxtCustomDegreeMissing => "Enter the degrees.";
        public static string ErrortxtOverlayImageMissing => "Enter the image to insert.";
        public static string ErrortxtOverlayStringMissing => "Enter the text to insert.";
        public static string ErrortxtSizeMissing => "Enter the font size.";
        public static string ErrortxtDesktopEmpty => "Enter the window to capture.";
        public static string ErrortxtSharpEmpty => "Enter the sharpness.";
        public static string ErrortxtSmoothEmpty => "Enter the smoothness.";
        public static string ErrortxtToleranceEmpty => "Enter the tolerance.";
        public static string ErrortxtDatasetEmpty => "Enter the dataset.";
        public static string ErrortxtRedEmpty => "Enter the red value.";
        public static string ErrortxtGreenEmpty => "Enter the green value.";
        public static string ErrortxtBlueEmpty => "Enter the blue value.";
        public static string ErrortxtHueEmpty => "Enter the hue.";
        public static string ErrortxtSatEmpty => "Enter the saturation.";
        public static string ErrortxtBrightEmpty => "Enter the brightness.";
        public static string ErrortxtContrastEmpty => "Enter the contrast.";
        public static string SelectRegion => "Draw a region on the image first.";
        public static string InfoDownloadGhostScript => "Reading a PDF needs GPL Ghostscript, which is not installed. Open its download page?";
        /// <summary>
        /// Fill this through string.Format, whose first argument takes the place of {0}. Shown
        /// unformatted, the braces appear in the text.
        /// </summary>
        public static string InfoGhostScript_f => "GPL Ghostscript {0} is not installed: PDF files can't be read.";
        /// <summary>
        /// Ends in a space so that part1 followed by part2 reads as one line of text.
        /// </summary>
        public static string InfoGhostScript_not_supported_part1 => "The installed GPL Ghostscript is newer than 9.26, which is not supported. ";
        public static string InfoGhostScript_not_supported_part2 => "Get a supported version.";

        /// <summary>
        /// Builds the manifest name from the resource folder, so ActionOcr gives
        /// AutoMate.Plugins.OCR.Resources.ActionOcr.ico. The lookup is case-sensitive, so the name
        /// must match an embedded file exactly. The stream is disposed as soon as the Icon has been
        /// built.
        /// </summary>
        private static Icon LoadIcon(string name)
        {
            using (var stream = typeof(R).Assembly.GetManifestResourceStream("AutoMate.Plugins.OCR.Resources." + name + ".ico"))
                return new Icon(stream);
        }
    }
}

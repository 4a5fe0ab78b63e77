/*
 * Builds the choice lists for the OCR editors. Both language lists come from one fixed table of
 * seventeen rows and differ only in ItemValue, so a language has the same ItemText under either
 * engine. That shared text is what lets OCRBinder carry marked languages across when the engine
 * changes. The engine and page segmentation mode lists are built once, when the class is first
 * used, and every caller gets the same list objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMate.Plugins.Types;

namespace AutoMate.Plugins.OCR.Utilities
{
    /// <summary>The choices the OCR editors and region previews offer: languages, engines and page segmentation modes.</summary>
    public static class LanguagesUtility
    {
        // Each language by its English name and its Tesseract code.
        private static readonly string[][] Languages =
        {
            new[] { "English", "eng" }, new[] { "German", "deu" }, new[] { "French", "fra" }, new[] { "Spanish", "spa" },
            new[] { "Italian", "ita" }, new[] { "Portuguese", "por" }, new[] { "Dutch", "nld" }, new[] { "Danish", "dan" },
            new[] { "Swedish", "swe" }, new[] { "Finnish", "fin" }, new[] { "Polish", "pol" }, new[] { "Czech", "ces" },
            new[] { "Hungarian", "hun" }, new[] { "Romanian", "ron" }, new[] { "Turkish", "tur" }, new[] { "Greek", "ell" },
            new[] { "Russian", "rus" }
        };

        /// <summary>The legacy engine's languages: ItemValue is the upper-case English name (ENGLISH).</summary>
        public static List<MultiSelectComboBoxItem> GetLegacyLanguages()
        {
            // Returns new items on every call, so marking IsSelected in one list leaves other
            // lists untouched. For example, the row {"Greek", "ell"} gives ItemValue GREEK and
            // ItemText Greek.
            return Languages.Select(l => new MultiSelectComboBoxItem { ItemValue = l[0].ToUpperInvariant(), ItemText = l[0] }).ToList();
        }

        /// <summary>Tesseract's languages: ItemValue is Tesseract's code (eng).</summary>
        public static List<MultiSelectComboBoxItem> GetTesseractLanguages()
        {
            // Uses the same rows as the legacy list and also returns new items on each call. For
            // example, {"Greek", "ell"} gives ItemValue ell and ItemText Greek.
            return Languages.Select(l => new MultiSelectComboBoxItem { ItemValue = l[1], ItemText = l[0] }).ToList();
        }

        /// <summary>The engines: Key the engine, Value its name.</summary>
        public static List<KeyValuePair<object, string>> OcrEngines { get; } = Enum.GetValues(typeof(OcrEngineType)).Cast<object>()
            .Select(e => new KeyValuePair<object, string>(e, e.ToString())).ToList();

        /// <summary>Tesseract's page segmentation modes: Key the mode, Value its description.</summary>
        public static List<KeyValuePair<object, string>> PageSegmentationModes { get; } = new List<KeyValuePair<object, string>>
        {
            Mode(PageSegmentationMode.OsdOnly, "Orientation and script detection only"),
            Mode(PageSegmentationMode.AutoOsd, "Automatic, with orientation and script detection"),
            Mode(PageSegmentationMode.AutoOnly, "Automatic, without OSD or OCR"),
            Mode(PageSegmentationMode.Auto, "Fully automatic"),
            Mode(PageSegmentationMode.SingleColumn, "A single column of text"),
            Mode(PageSegmentationMode.SingleBlockVertText, "A single block of vertical text"),
            Mode(PageSegmentationMode.SingleBlock, "A single block of text"),
            Mode(PageSegmentationMode.SingleLine, "A single line"),
            Mode(PageSegmentationMode.SingleWord, "A single word"),
            Mode(PageSegmentationMode.CircleWord, "A single word in a circle"),
            Mode(PageSegmentationMode.SingleChar, "A single character"),
            Mode(PageSegmentationMode.SparseText, "Sparse text"),
            Mode(PageSegmentationMode.SparseTextOsd, "Sparse text, with orientation and script detection"),
            Mode(PageSegmentationMode.RawLine, "A raw line")
        };

        /// <summary>
        /// Key holds the mode boxed as object. Compare it with Equals or unbox it first, because ==
        /// on two object keys compares references.
        /// </summary>
        private static KeyValuePair<object, string> Mode(PageSegmentationMode mode, string text)
        {
            return new KeyValuePair<object, string>(mode, text);
        }
    }
}

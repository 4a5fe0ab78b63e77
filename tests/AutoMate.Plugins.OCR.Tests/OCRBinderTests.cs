/*
 * Exercises the OCR binders' language handling and defaults: which languages a step's parameters
 * mark, how the marks round-trip through UnsetLanguages and Save, how a Legacy step's marks carry
 * over to the Tesseract list, what a new step starts with, and how ParseInt treats text that is
 * not a number. Marked returns the selected values in list order, so the asserts check order as
 * well as content.
 */
using System.Linq;
using AutoMate.Plugins.OCR.Binders.OCR;
using AutoMate.Plugins.OCR.Utilities;
using Xunit;

namespace AutoMate.Plugins.OCR.Tests
{
    public class OCRBinderTests
    {
        private static string[] Marked(OCRBinder binder) =>
            binder.Languages.Where(l => l.IsSelected).Select(l => l.ItemValue.ToString()).ToArray();

        // As the OCR editors' ActivityChanging does: UnsetLanguages, then Save, into the step's parameters.
        private static void SaveAsEditor(OCRBinder binder, AmlParam step)
        {
            // UnsetLanguages runs before Save so that a language unmarked in the binder does not
            // linger in the step from an earlier save; the second half of the first test depends
            // on this.
            binder.UnsetLanguages(step);
            binder.Save(step, null);
        }

        [Fact]
        public void LanguagesMarkedAreSavedAndAnUnmarkedOneLeavesTheStep()
        {
            var step = new AmlParam();
            var binder = new GetTextBinder();
            // Only deu is marked by hand; the reload also expecting eng shows that a fresh binder
            // already has eng marked.
            binder.Languages.Single(l => (string)l.ItemValue == "deu").IsSelected = true;
            SaveAsEditor(binder, step);

            var reloaded = new GetTextBinder();
            reloaded.Load(step);
            Assert.Equal(new[] { "eng", "deu" }, Marked(reloaded));

            reloaded.Languages.Single(l => (string)l.ItemValue == "eng").IsSelected = false;
            SaveAsEditor(reloaded, step);
            var again = new GetTextBinder();
            again.Load(step);
            Assert.Equal(new[] { "deu" }, Marked(again));
        }

        [Fact]
        public void LegacyStepLoadsLegacyLanguagesAndSwitchingToTesseractKeepsThem()
        {
            var step = new AmlParam();
            step["OcrEngineType"] = "Legacy";
            step["Language_FRENCH"] = "True";
            var binder = new GetLinesBinder();
            binder.Load(step);
            Assert.Equal(new[] { "FRENCH" }, Marked(binder));

            // As cbOcrEngine_SelectionChanged does on choosing Tesseract.
            binder.Languages = LanguagesUtility.GetTesseractLanguages();
            // Replacing the list carries the marks across, turning the Legacy FRENCH into
            // Tesseract's fra.
            Assert.Equal(new[] { "fra" }, Marked(binder));
        }

        [Fact]
        public void NewStepReadsTheEntireImageOfAllPagesInEnglishWithTesseract()
        {
            var binder = new GetWordsBinder();
            binder.Load(new AmlParam());
            Assert.Equal(OcrEngineType.Tesseract, binder.OcrEngineType);
            Assert.True(binder.AllPage);
            Assert.True(string.IsNullOrEmpty(binder.Top));
            Assert.Equal(new[] { "eng" }, Marked(binder));
        }

        [Fact]
        public void ParseIntReadsANumberAndGivesZeroForEmptyOrAWord()
        {
            var binder = new GetTextBinder();
            Assert.Equal(42, binder.ParseInt("42"));
            Assert.Equal(0, binder.ParseInt(string.Empty));
            Assert.Equal(0, binder.ParseInt("left"));
        }
    }
}

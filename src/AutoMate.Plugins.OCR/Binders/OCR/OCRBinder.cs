using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMate.Plugins.OCR.Utilities;
using AutoMate.Plugins.Types;

namespace AutoMate.Plugins.OCR.Binders.OCR
{
    /// <summary>
    /// What the OCR editors share: engine, image, region, pages, scale and languages. A new step reads the
    /// entire image, all pages, in English, with Tesseract. Each language marked is a parameter of its own.
    /// </summary>
    public abstract class OCRBinder : ActivityBinder
    {
        private const string LanguagePrefix = "Language_";

        protected OCRBinder()
        {
            OcrEngineType = OcrEngineType.Tesseract;
            PageSegMode = PageSegmentationMode.Auto;
            AllPage = true;
            ImageScale = "1";
            Set(MarkLanguages(new AmlParam()), nameof(Languages));
        }

        public OcrEngineType OcrEngineType { get => Get<OcrEngineType>(); set => Set(value); }
        public PageSegmentationMode PageSegMode { get => Get<PageSegmentationMode>(); set => Set(value); }
        public string Image { get => Get<string>(); set => Set(value); }
        public string Top { get => Get<string>(); set => Set(value); }
        public string Left { get => Get<string>(); set => Set(value); }
        public string Width { get => Get<string>(); set => Set(value); }
        public string Height { get => Get<string>(); set => Set(value); }
        public bool AllPage { get => Get<bool>(); set => Set(value); }
        public string Page { get => Get<string>(); set => Set(value); }
        public string ImageScale { get => Get<string>(); set => Set(value); }
        public bool UseICR { get => Get<bool>(); set => Set(value); }
        public bool InvertImage { get => Get<bool>(); set => Set(value); }

        /// <summary>The languages of the binder's engine; a new list keeps marked the languages marked in the old one.</summary>
        public List<MultiSelectComboBoxItem> Languages
        {
            get => Get<List<MultiSelectComboBoxItem>>();
            set
            {
                var marked = Languages?.Where(l => l.IsSelected).Select(l => l.ItemText).ToList() ?? new List<string>();
                foreach (var language in value.Where(l => marked.Contains(l.ItemText)))
                    language.IsSelected = true;
                Set(value);
            }
        }

        public override void Load(AmlParam parameters)
        {
            base.Load(parameters);
            Set(MarkLanguages(parameters), nameof(Languages));
        }

        public override void Save(AmlParam parameters, object editor)
        {
            base.Save(parameters, editor);
            foreach (var language in Languages.Where(l => l.IsSelected))
                parameters[LanguagePrefix + language.ItemValue] = bool.TrueString;
        }

        /// <summary>Removes every language from the step, so that only those Save writes are left.</summary>
        public void UnsetLanguages(AmlParam parameters)
        {
            foreach (var name in parameters.Names.Where(IsLanguage))
                parameters.Remove(name);
        }

        /// <summary>The number in a field as the editors hand it over; 0 where it is empty or not a number.</summary>
        public int ParseInt(string text)
        {
            return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var number) ? (int)number : 0;
        }

        // The engine's list, marked as the step says; English where the step names no language.
        private List<MultiSelectComboBoxItem> MarkLanguages(AmlParam parameters)
        {
            var languages = OcrEngineType == OcrEngineType.Legacy ? LanguagesUtility.GetLegacyLanguages() : LanguagesUtility.GetTesseractLanguages();
            var any = parameters.Names.Any(IsLanguage);
            foreach (var language in languages)
                language.IsSelected = any ? parameters[LanguagePrefix + language.ItemValue] != null : language.ItemText == "English";
            return languages;
        }

        private static bool IsLanguage(string name)
        {
            return name.StartsWith(LanguagePrefix, StringComparison.OrdinalIgnoreCase);
        }
    }
}

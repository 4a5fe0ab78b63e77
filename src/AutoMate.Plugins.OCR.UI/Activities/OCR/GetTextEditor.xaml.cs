/*
 * Edits an OCR text-extraction activity through a `GetTextBinder` held as the pane's
 * `DataContext`, with radio buttons choosing between the whole image and a region, and between all
 * pages and one page. ActivityChanged loads the binder and sets the radios from its stored values.
 * ActivityValidating checks the required fields, and ActivityChanging clears unused region values
 * before saving into the activity parameters. The pick-region button opens an interactive dialog
 * chosen by OCR engine type, whose result is copied back into the binder. Switching the engine
 * reloads the language list, keeps the current selection and discards any region.
 */
using AutoMate.Plugins.OCR.Binders.OCR;
using AutoMate.Plugins.OCR.Constructs;
using AutoMate.Plugins.OCR.UI.Controls;
using AutoMate.Plugins.OCR.Utilities;
using AutoMate.Plugins.Types;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Resources.Plugins.OCR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace AutoMate.Plugins.OCR.UI.Activities.OCR
{
    [ActivityPresentation(Presents = typeof(Plugins.OCR.Activities.OCR.GetTextActivity))]
    public partial class GetTextEditor : ActivityPropertyPane
    {
        public GetTextEditor()
        {
            InitializeComponent();
            ActivityChanged += GetTextEditor_ActivityChanged;
            ActivityChanging += GetTextEditor_ActivityChanging;
            ActivityValidating += GetTextEditor_ActivityValidating;
        }

        /// <summary>
        /// Returns null when `DataContext` is not a `GetTextBinder`; the handlers below dereference
        /// it without a check.
        /// </summary>
        private GetTextBinder Binder
        {
            get => DataContext as GetTextBinder;
            set => DataContext = value;
        }

        private void GetTextEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless every check passes; each failed `Validate` call returns early
            // with the activity rejected.
            args.IsValid = false;

            if (!Validate(txtImage, !string.IsNullOrEmpty(txtImage.Text), R.ErrorOCRMissingImage)) return;

            // Region coordinates are required only when the region radio is checked.
            // Whitespace-only text counts as missing here, whereas the image path only rejects
            // empty text.
            if (rdbRegion.IsChecked == true)
            {
                if (!Validate(txtTop, !string.IsNullOrWhiteSpace(txtTop.Text), R.ErrorOCRMissingTop)) return;
                if (!Validate(txtLeft, !string.IsNullOrWhiteSpace(txtLeft.Text), R.ErrorOCRMissingLeft)) return;
                if (!Validate(txtWidth, !string.IsNullOrWhiteSpace(txtWidth.Text), R.ErrorOCRMissingWidth)) return;
                if (!Validate(txtHeight, !string.IsNullOrWhiteSpace(txtHeight.Text), R.ErrorOCRMissingHeight)) return;
            }

            if (rdbPages.IsChecked == true)
            {
                if (!Validate(txtPage, !string.IsNullOrEmpty(txtPage.Text), R.ErrorOCRMissingPage)) return;
            }

            // A missing language is reported with a message box instead of `Validate`, and the
            // result variable is then not checked; `IsValid` remains false.
            if (cmbLanguages.SelectedItems.Count == 0)
            {
                MessageBox.Show(R.ErrorOCRMissingLanguage);
            }
            else
            {
                if (!Validate(cmbResultVariable, !string.IsNullOrEmpty(cmbResultVariable.Text), R.ErrorOCRMissingResultVariable)) return;

                args.IsValid = true;
            }
        }

        private void GetTextEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // For a whole-image read, all four coordinates are blanked so that `Save` stores no
            // leftover region.
            if (rdbAll.IsChecked == true)
            {
                Binder.Width = Binder.Height = Binder.Left = Binder.Top = string.Empty;
            }

            // Languages are unset on the parameter set before `Save` writes the binder's current
            // values into it.
            Binder.UnsetLanguages(args.Parameters);
            Binder.Save(args.Parameters, this);
        }

        private void GetTextEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as GetTextBinder;

            // Any non-blank coordinate selects region mode, e.g. Top "10" with the rest empty;
            // only all four blank selects the whole image.
            if (!string.IsNullOrWhiteSpace(Binder.Top) || !string.IsNullOrWhiteSpace(Binder.Left) || !string.IsNullOrWhiteSpace(Binder.Width) || !string.IsNullOrWhiteSpace(Binder.Height))
            {
                rdbRegion.IsChecked = true;
            }
            else
            {
                rdbAll.IsChecked = true;
            }

            // The page radio is set separately from the region choice, from the binder's `AllPage`
            // flag alone.
            if (!Binder.AllPage)
            {
                rdbPages.IsChecked = true;
            }
        }

        private void btnPickRegion_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtImage.Text))
            {
                if (File.Exists(txtImage.Text))
                {
                    // The dialog's starting configuration is parsed from the binder's string
                    // fields. The page number falls back to 1 when `AllPage` is set or `Page` is
                    // not an integer: Page "3" gives 3, while "abc" gives 1.
                    var ocrConfig = new OCRConfigConstruct()
                    {
                        Scale = Binder.ParseInt(Binder.ImageScale),
                        Top = Binder.ParseInt(Binder.Top),
                        Left = Binder.ParseInt(Binder.Left),
                        Width = Binder.ParseInt(Binder.Width),
                        Height = Binder.ParseInt(Binder.Height),
                        ExactCopy = Binder.ExactCopy,
                        Languages = cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList(),
                        PageNo = Binder.AllPage || !int.TryParse(Binder.Page, out int pageNo) ? 1 : pageNo

                    };

                    // The legacy engine passes `UseICR` and `InvertImage` to a `PickRegion`
                    // dialog, and any other engine passes `PageSegMode` to a `PickTessRegion`.
                    // Both dialogs share the same handlers, and `ShowDialog` blocks until the
                    // dialog closes.
                    if (Binder.OcrEngineType == OcrEngineType.Legacy)
                    {
                        ocrConfig.UseICR = Binder.UseICR;
                        ocrConfig.InvertImage = Binder.InvertImage;

                        //Lauch Pick Region window
                        var pickRegion = new PickRegion(txtImage.Text, ocrConfig, this)
                        {
                            Owner = ActionWindow
                        };

                        pickRegion.RegionCancel += pickRegion_RegionCancel;
                        pickRegion.RegionHandler += pickRegion_RegionHandler;
                        pickRegion.ShowDialog();
                    }
                    else
                    {
                        ocrConfig.PageSegMode = Binder.PageSegMode;

                        //Lauch Pick Region window
                        var pickRegion = new PickTessRegion(txtImage.Text, ocrConfig, this)
                        {
                            Owner = ActionWindow
                        };

                        pickRegion.RegionCancel += pickRegion_RegionCancel;
                        pickRegion.RegionHandler += pickRegion_RegionHandler;
                        pickRegion.ShowDialog();
                    }
                }
                else
                {
                    // The path is non-empty but names no existing file, so the check is forced to
                    // fail with the invalid-image message.
                    Validate(txtImage, false, R.ErrorOCRMissingValidImage);
                }
            }
            else
            {
                Validate(txtImage, !string.IsNullOrEmpty(txtImage.Text), R.ErrorOCRMissingImage);
            }
        }

        /// <summary>
        /// Copies the region picked in the dialog back into the binder as strings, switches to
        /// region mode, and turns off all-page reading. The engine-specific options mirror those
        /// sent into the dialog.
        /// </summary>
        private void pickRegion_RegionHandler(OCRConfigConstruct construct)
        {
            rdbRegion.IsChecked = true;
            Binder.AllPage = false;
            Binder.Page = construct.PageNo.ToString();
            Binder.Top = construct.Top.ToString();
            Binder.Left = construct.Left.ToString();
            Binder.Width = construct.Width.ToString();
            Binder.Height = construct.Height.ToString();
            Binder.ImageScale = construct.Scale.ToString();
            Binder.ExactCopy = construct.ExactCopy;

            if (Binder.OcrEngineType == OcrEngineType.Legacy)
            {
                Binder.UseICR = construct.UseICR;
                Binder.InvertImage = construct.InvertImage;
            }
            else
            {
                Binder.PageSegMode = construct.PageSegMode;
            }

            cmbLanguages.SetSelectedItems(construct.Languages);
        }

        /// <summary>
        /// The sender is cast by the binder's current engine type, matching the dialog type opened
        /// in `btnPickRegion_Click`; a mismatch would make the cast null.
        /// </summary>
        private void pickRegion_RegionCancel(object sender)
        {
            if (Binder.OcrEngineType == OcrEngineType.Legacy)
            {
                var pickRegion = sender as PickRegion;
                pickRegion.Close();
            }
            else
            {
                var pickRegion = sender as PickTessRegion;
                pickRegion.Close();
            }
        }

        private void ActivityPropertyPane_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void cbOcrEngine_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The `IsLoaded` guard keeps selection changes raised before the pane is loaded from
            // replacing languages or clearing the region.
            if (IsLoaded)
            {
                // The selected item is expected to be a `KeyValuePair<object, string>` whose
                // string value is an `OcrEngineType` name parsed with `Enum.Parse`.
                var selectedItem = (System.Collections.Generic.KeyValuePair<object, string>)cbOcrEngine.SelectedItem;
                var selectedEnum = Enum.Parse(typeof(OcrEngineType), selectedItem.Value);

                // The current language values are captured before `Binder.Languages` is replaced,
                // then reapplied to the new list.
                var selectedLanguages = cmbLanguages.SelectedItems?.Select(l => l.ItemValue)?.ToList();
                switch (selectedEnum)
                {
                    case OcrEngineType.Legacy:
                        Binder.Languages = LanguagesUtility.GetLegacyLanguages();
                        break;
                    case OcrEngineType.Tesseract:
                        Binder.Languages = LanguagesUtility.GetTesseractLanguages();
                        break;
                }

                if (selectedLanguages != null) cmbLanguages.SetSelectedItems(selectedLanguages);

                // A region entered under the previous engine is discarded: the coordinate boxes
                // are emptied and the pane returns to whole-image mode.
                if (rdbRegion.IsChecked == true)
                {
                    txtTop.Text = string.Empty;
                    txtLeft.Text = string.Empty;
                    txtWidth.Text = string.Empty;
                    txtHeight.Text = string.Empty;
                    rdbAll.IsChecked = true;
                }
            }
        }
    }
}

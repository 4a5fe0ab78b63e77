/*
 * Edits the settings of an OCR get-words activity and wires three activity events in the
 * constructor. On load, the binder becomes the DataContext, and the radio buttons are set from its
 * stored region and page values. On save, the region values are cleared if the whole image is
 * chosen, and then the binder is saved. Validation checks required fields in order and stops at
 * the first failure. The pick-region button opens a legacy or Tesseract picker, chosen by engine
 * type, whose callback writes the region, scale and languages back into the binder.
 */
using AutoMate.Plugins.OCR.Binders.OCR;
using AutoMate.Plugins.OCR.Constructs;
using AutoMate.Plugins.OCR.UI.Controls;
using AutoMate.Plugins.OCR.Utilities;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using System;
using System.IO;
using System.Linq;
using R = AutoMate.Resources.Plugins.OCR.R;
using System.Collections.Generic;

namespace AutoMate.Plugins.OCR.UI.Activities.OCR
{
    /// <summary>
    ///     Interaction logic for GetWordsEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(Plugins.OCR.Activities.OCR.GetWordsActivity))]
    public partial class GetWordsEditor
    {
        public GetWordsEditor()
        {
            InitializeComponent();
            ActivityChanged += GetWordsEditor_ActivityChanged;
            ActivityChanging += GetWordsEditor_ActivityChanging;
            ActivityValidating += GetWordsEditor_ActivityValidating;
        }
        /// <summary>
        /// The binder lives in DataContext, so the getter yields null whenever DataContext holds
        /// any other type.
        /// </summary>
        private GetWordsBinder Binder { get { return DataContext as GetWordsBinder; } set { DataContext = value; } }

        private void GetWordsEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts out invalid, so every early return rejects the activity; only reaching the
            // end of the language branch sets it valid.
            args.IsValid = false;
            if (!Validate(txtImage, !string.IsNullOrEmpty(txtImage.Text), R.ErrorOCRMissingImage))            
                return;
            // The four region boxes are required only in region mode, and blank-only text counts
            // as missing.
            if (rdbRegion.IsChecked == true)
            {
                if (!Validate(txtTop, !string.IsNullOrWhiteSpace(txtTop.Text), R.ErrorOCRMissingTop))
                    return;

                if (!Validate(txtLeft, !string.IsNullOrWhiteSpace(txtLeft.Text), R.ErrorOCRMissingLeft))
                    return;

                if (!Validate(txtWidth, !string.IsNullOrWhiteSpace(txtWidth.Text), R.ErrorOCRMissingWidth))
                    return;

                if (!Validate(txtHeight, !string.IsNullOrWhiteSpace(txtHeight.Text), R.ErrorOCRMissingHeight))
                    return;
            }
            if (rdbPages.IsChecked == true)
            {
                if (!Validate(txtPage, !string.IsNullOrEmpty(txtPage.Text), R.ErrorOCRMissingPage))
                    return;
            }

            // A missing language is reported through a message box instead of Validate, and
            // IsValid stays false.
            if (cmbLanguages.SelectedItems.Count == 0)
            {
                System.Windows.MessageBox.Show(R.ErrorOCRMissingLanguage);
            }
            else
            {
                // The dataset is checked only once at least one language is selected.
                if (!Validate(txtDataset, !string.IsNullOrEmpty(txtDataset.Text), R.ErrorOCRMissingDataset))
                    return;

                args.IsValid = true;
            }
        }

        private void GetWordsEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            if (rdbAll.IsChecked == true)
            {
                // In whole-image mode the four region strings are emptied before saving, so the
                // next load finds them blank and checks rdbAll again.
                Binder.Width = Binder.Height = Binder.Left = Binder.Top = string.Empty;
            }

            // Languages are unset on the parameters before Save writes the binder's current
            // values.
            Binder.UnsetLanguages(args.Parameters);
            Binder.Save(args.Parameters, this);
        }

        private void GetWordsEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as GetWordsBinder;

            // Any one non-blank value selects region mode; for example, Top "10" with the other
            // three empty still checks rdbRegion.
            if (!string.IsNullOrWhiteSpace(Binder.Top) ||
                !string.IsNullOrWhiteSpace(Binder.Left) ||
                !string.IsNullOrWhiteSpace(Binder.Width) ||
                !string.IsNullOrWhiteSpace(Binder.Height))
            {
                rdbRegion.IsChecked = true;
            }
            else
            {
                rdbAll.IsChecked = true;
            }

            // There is no else branch, so when AllPage is true the page radio is left as it
            // already was.
            if (!Binder.AllPage)
            {
                rdbPages.IsChecked = true;
            }
        }

        private void btnPickRegion_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtImage.Text))
            {
                if (File.Exists(txtImage.Text))
                {
                    // PageNo becomes 1 when AllPage is true or Page is not an integer. With
                    // AllPage false, Page "3" gives 3 and Page "x" gives 1.
                    var config = new OCRConfigConstruct
                    {
                        Scale = Binder.ParseInt(Binder.ImageScale),
                        Top = Binder.ParseInt(Binder.Top),
                        Left = Binder.ParseInt(Binder.Left),
                        Width = Binder.ParseInt(Binder.Width),
                        Height = Binder.ParseInt(Binder.Height),
                        Languages = cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList(),
                        PageNo = Binder.AllPage || !int.TryParse(Binder.Page, out var pageNo) ? 1 : pageNo
                    };

                    // The legacy picker receives the ICR and invert flags, and the Tesseract
                    // picker receives the page segmentation mode. Both share the same handlers,
                    // and ShowDialog blocks until the dialog closes.
                    if (Binder.OcrEngineType == OcrEngineType.Legacy)
                    {
                        config.UseICR = Binder.UseICR;
                        config.InvertImage = Binder.InvertImage;
                        var pickRegion = new PickRegion(txtImage.Text, config, this);
                        pickRegion.HideExactCopy();
                        pickRegion.Owner = ActionWindow;
                        pickRegion.RegionCancel += pickRegion_RegionCancel;
                        pickRegion.RegionHandler += pickRegion_RegionHandler;
                        pickRegion.ShowDialog();
                    }
                    else
                    {
                        config.PageSegMode = Binder.PageSegMode;
                        var pickTessRegion = new PickTessRegion(txtImage.Text, config, this);
                        pickTessRegion.HideExactCopy();
                        pickTessRegion.Owner = ActionWindow;
                        pickTessRegion.RegionCancel += pickRegion_RegionCancel;
                        pickTessRegion.RegionHandler += pickRegion_RegionHandler;
                        pickTessRegion.ShowDialog();
                    }
                }
                else
                {
                    // Passing false always reports the invalid-image error when the path does not
                    // exist on disk.
                    if (!Validate(txtImage, false, R.ErrorOCRMissingValidImage))
                        return;
                }
            }
            else
            {
                // This branch is reached only with an empty path, so the condition is false and
                // the missing-image error is shown.
                if (!Validate(txtImage, !string.IsNullOrEmpty(txtImage.Text), R.ErrorOCRMissingImage))
                    return;
            }
        }

        /// <summary>
        /// The picker's result switches to region mode with a specific page. Numbers are stored as
        /// strings, and only the engine-specific options that were sent to that picker are copied
        /// back.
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

        private void pickRegion_RegionCancel(object sender)
        {
            // The sender's type is chosen from the current engine type, matching which picker
            // btnPickRegion_Click opened.
            if (Binder.OcrEngineType == OcrEngineType.Legacy)
            {
                var pickRegion = sender as PickRegion;
                pickRegion.Close();
            }
            else
            {
                var pickTessRegion = sender as PickTessRegion;
                pickTessRegion.Close();
            }
        }

        private void ActivityPropertyPane_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void cbOcrEngine_SelectionChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // Selection changes raised before the control is loaded are ignored.
            if (IsLoaded)
            {
                // The selected item must be a KeyValuePair<object, string> whose Value is an
                // OcrEngineType name; Enum.Parse throws for any other string.
                var keyPairValue = (System.Collections.Generic.KeyValuePair<object, string>)cbOcrEngine.SelectedItem;
                var selectedValue = Enum.Parse(typeof(OcrEngineType), keyPairValue.Value);
                // The current selection is captured before the Languages list is replaced, then
                // reapplied afterwards.
                var selectedLanguages = cmbLanguages.SelectedItems?.Select(l => l.ItemValue).ToList();
                switch (selectedValue)
                {
                    case OcrEngineType.Legacy:
                        Binder.Languages = LanguagesUtility.GetLegacyLanguages();
                        break;
                    case OcrEngineType.Tesseract:
                        Binder.Languages = LanguagesUtility.GetTesseractLanguages();
                        break;
                }
                if (selectedLanguages != null)
                    cmbLanguages.SetSelectedItems(selectedLanguages);

                // In region mode, switching engines empties the four region boxes and falls back
                // to the whole image.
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

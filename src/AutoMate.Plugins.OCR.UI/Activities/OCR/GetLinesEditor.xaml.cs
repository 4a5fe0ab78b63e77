/*
 * Provides the WPF property pane for the get-lines OCR activity. It validates the pane's inputs,
 * keeps the region and page radio buttons in step with the binder, and opens a modal picker for
 * choosing a region on the image. ActivityChanged must run first: it installs the binder as
 * DataContext, and every other handler reads and writes that binder. ActivityChanging clears
 * unused coordinates before saving. The region picker's callback writes coordinates, scale and
 * languages back into the binder. Changing the OCR engine swaps the language list and drops any
 * chosen region.
 */
namespace AutoMate.Plugins.OCR.UI.Activities.OCR
{
    using System.Windows;
    using AutoMate.Plugins.OCR.Activities.OCR;
    using AutoMate.Plugins.OCR.Binders.OCR;
    using AutoMate.Plugins.OCR.Constructs;
    using AutoMate.Plugins.OCR.UI.Controls;
    using AutoMate.Plugins.OCR.Utilities;
    using AutoMate.Plugins.UI;
    using AutoMate.Plugins.UI.WPF;
    using AutoMate.Resources.Plugins.OCR;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using AutoMate.Plugins.UI.WPF.Controls;
    using AutoMate.Plugins.Types;

    /// <summary>
    /// Interaction logic for GetLinesEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(GetLinesActivity))]
    public partial class GetLinesEditor : ActivityPropertyPane
    {
        public GetLinesEditor()
        {
            this.InitializeComponent();
            // The three activity events are subscribed once, here, for the lifetime of the pane.
            this.ActivityChanged += GetLinesEditor_ActivityChanged;
            this.ActivityChanging += GetLinesEditor_ActivityChanging;
            this.ActivityValidating += GetLinesEditor_ActivityValidating;
        }

        /// <summary>
        /// Binder is just the DataContext cast with 'as', so it is null until ActivityChanged
        /// assigns a GetLinesBinder; every handler that dereferences it relies on that order.
        /// </summary>
        public GetLinesBinder Binder
        {
            get { return this.DataContext as GetLinesBinder; }
            set { this.DataContext = value; }
        }

        private void GetLinesEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // The result starts invalid so that every early return rejects the activity; only
            // reaching the final line accepts it.
            args.IsValid = false;

            // Checks stop at the first field that fails, so only one error is reported per
            // attempt.
            if (!this.Validate(this.txtImage, !string.IsNullOrEmpty(this.txtImage.Text), R.ErrorOCRMissingImage)) return;
            if (this.rdbPages.IsChecked == true)
            {
                // The page number is required only in page mode, and the four coordinates only in
                // region mode.
                if (!this.Validate(this.txtPage, !string.IsNullOrEmpty(this.txtPage.Text), R.ErrorOCRMissingPage)) return;
            }
            if (this.rdbRegion.IsChecked == true)
            {
                // Coordinates use IsNullOrWhiteSpace while image, page and dataset use
                // IsNullOrEmpty, so text made only of spaces fails only for coordinates.
                if (!this.Validate(this.txtTop, !string.IsNullOrWhiteSpace(this.txtTop.Text), R.ErrorOCRMissingTop)) return;
                if (!this.Validate(this.txtLeft, !string.IsNullOrWhiteSpace(this.txtLeft.Text), R.ErrorOCRMissingLeft)) return;
                if (!this.Validate(this.txtWidth, !string.IsNullOrWhiteSpace(this.txtWidth.Text), R.ErrorOCRMissingWidth)) return;
                if (!this.Validate(this.txtHeight, !string.IsNullOrWhiteSpace(this.txtHeight.Text), R.ErrorOCRMissingHeight)) return;
            }

            // The language check shows a message box instead of going through Validate, and it
            // also leaves the activity invalid.
            if (this.cmbLanguages.SelectedItems.Count == 0)
            {
                MessageBox.Show(R.ErrorOCRMissingLanguage);
                return;
            }
            if (!this.Validate(this.txtDataset, !string.IsNullOrEmpty(this.txtDataset.Text), R.ErrorOCRMissingDataset)) return;
            args.IsValid = true;
        }

        private void GetLinesEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            if (this.rdbAll.IsChecked == true)
            {
                // In whole-image mode all four coordinates are blanked before saving, so on reload
                // ActivityChanged finds them empty and selects rdbAll again.
                this.Binder.Top = this.Binder.Left = this.Binder.Width = this.Binder.Height = string.Empty;
            }
            this.Binder.UnsetLanguages(args.Parameters);

            this.Binder.Save(args.Parameters, this);
        }

        private void GetLinesEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            this.Binder = args.Binder as GetLinesBinder;

            // Any single non-blank coordinate selects region mode; for example, Top "10" with the
            // rest empty still checks rdbRegion.
            if (!string.IsNullOrWhiteSpace(this.Binder.Top) ||
                !string.IsNullOrWhiteSpace(this.Binder.Left) ||
                !string.IsNullOrWhiteSpace(this.Binder.Width) ||
                !string.IsNullOrWhiteSpace(this.Binder.Height))
            {
                this.rdbRegion.IsChecked = true;
            }
            else
            {
                this.rdbAll.IsChecked = true;
            }

            // Page mode is set separately from the region choice, and nothing here unchecks
            // rdbPages when AllPage is true.
            if (!this.Binder.AllPage)
            {
                this.rdbPages.IsChecked = true;
            }
        }

        private void btnPickRegion_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtImage.Text))
            {
                if (File.Exists(this.txtImage.Text))
                {
                    // The picker is seeded from the binder's current values; PageNo is 1 when
                    // AllPage is set or Page is not an integer, so Page "3" with AllPage false
                    // gives 3 and Page "abc" gives 1.
                    var ocrConfig = new OCRConfigConstruct
                    {
                        Scale = this.Binder.ParseInt(this.Binder.ImageScale),
                        Top = this.Binder.ParseInt(this.Binder.Top),
                        Left = this.Binder.ParseInt(this.Binder.Left),
                        Width = this.Binder.ParseInt(this.Binder.Width),
                        Height = this.Binder.ParseInt(this.Binder.Height),
                        Languages = this.cmbLanguages.SelectedItems.Select(l => l.ItemValue.ToString()).ToList(),
                        PageNo = (this.Binder.AllPage || !int.TryParse(this.Binder.Page, out var pageNo)) ? 1 : pageNo
                    };

                    // The legacy engine passes ICR and inversion settings to PickRegion, while the
                    // other engine passes PageSegMode to PickTessRegion; both windows share the
                    // same two handlers.
                    if (this.Binder.OcrEngineType == OcrEngineType.Legacy)
                    {
                        ocrConfig.UseICR = this.Binder.UseICR;
                        ocrConfig.InvertImage = this.Binder.InvertImage;

                        var pickRegion = new PickRegion(this.txtImage.Text, ocrConfig, this);
                        pickRegion.HideExactCopy();
                        pickRegion.Owner = this.ActionWindow;
                        pickRegion.RegionCancel += this.pickRegion_RegionCancel;
                        pickRegion.RegionHandler += this.pickRegion_RegionHandler;
                        // ShowDialog blocks until the picker closes, and the binder is updated
                        // through RegionHandler during that time.
                        pickRegion.ShowDialog();
                    }
                    else
                    {
                        ocrConfig.PageSegMode = this.Binder.PageSegMode;

                        var pickRegion = new PickTessRegion(this.txtImage.Text, ocrConfig, this);
                        pickRegion.HideExactCopy();
                        pickRegion.Owner = this.ActionWindow;
                        pickRegion.RegionCancel += this.pickRegion_RegionCancel;
                        pickRegion.RegionHandler += this.pickRegion_RegionHandler;
                        pickRegion.ShowDialog();
                    }
                }
                else
                {
                    // Passing false forces the validation error when the path names no existing
                    // file.
                    if (!this.Validate(this.txtImage, false, R.ErrorOCRMissingValidImage)) return;
                }
            }
            else
            {
                if (!this.Validate(this.txtImage, !string.IsNullOrEmpty(this.txtImage.Text), R.ErrorOCRMissingImage)) return;
            }
        }

        /// <summary>
        /// Accepting a region switches the pane to region mode and to a single page, and stores
        /// every number as a string because the binder holds them as text.
        /// </summary>
        private void pickRegion_RegionHandler(OCRConfigConstruct config)
        {
            this.rdbRegion.IsChecked = true;
            this.Binder.AllPage = false;
            this.Binder.Page = config.PageNo.ToString();
            this.Binder.Top = config.Top.ToString();
            this.Binder.Left = config.Left.ToString();
            this.Binder.Width = config.Width.ToString();
            this.Binder.Height = config.Height.ToString();
            this.Binder.ImageScale = config.Scale.ToString();
            // The engine-specific fields copied back mirror those btnPickRegion_Click put into the
            // config for the same engine.
            if (this.Binder.OcrEngineType == OcrEngineType.Legacy)
            {
                this.Binder.UseICR = config.UseICR;
                this.Binder.InvertImage = config.InvertImage;
            }
            else
            {
                this.Binder.PageSegMode = config.PageSegMode;
            }

            this.cmbLanguages.SetSelectedItems(config.Languages);
        }

        private void pickRegion_RegionCancel(object sender)
        {
            // The sender type is chosen from the binder's current engine, matching the window
            // class btnPickRegion_Click opened for that engine.
            if (this.Binder.OcrEngineType == OcrEngineType.Legacy)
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
            // Selection changes raised before the pane is loaded are ignored, so the stored
            // languages and region are left untouched then.
            if (this.IsLoaded)
            {
                // get the selected engine
                var kvp = (System.Collections.Generic.KeyValuePair<object, string>)this.cbOcrEngine.SelectedItem;
                // Each engine item is a KeyValuePair whose string Value must equal an
                // OcrEngineType member name for Enum.Parse to succeed.
                var selectedEngineType = System.Enum.Parse(typeof(OcrEngineType), kvp.Value);

                // get the selected language
                var selectedLanguages = this.cmbLanguages.SelectedItems?.Select(l => l.ItemValue).ToList();

                // change languages inside the combobox based on the engine
                switch (selectedEngineType)
                {
                    case OcrEngineType.Legacy:
                        this.Binder.Languages = LanguagesUtility.GetLegacyLanguages();
                        break;
                    case OcrEngineType.Tesseract:
                        this.Binder.Languages = LanguagesUtility.GetTesseractLanguages();
                        break;
                }

                if (selectedLanguages != null)
                    this.cmbLanguages.SetSelectedItems(selectedLanguages);

                // Switching engine discards a chosen region: the coordinate boxes are cleared and
                // the pane returns to whole-image mode.
                if (this.rdbRegion.IsChecked == true)
                {
                    this.txtTop.Text = string.Empty;
                    this.txtLeft.Text = string.Empty;
                    this.txtWidth.Text = string.Empty;
                    this.txtHeight.Text = string.Empty;
                    this.rdbAll.IsChecked = true;
                }
            }
        }
    }
}

/*
 * Property pane for the crop activity. When an activity is loaded, its crop binder becomes the
 * pane's data context, so the XAML fields edit that binder. When the activity is about to change,
 * the binder saves the field values into the outgoing parameters. Validation only requires six
 * text fields to be non-empty before the pane reports itself valid.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Plugins.OCR.Activities.Image;
using System.Windows.Interop;
using System.Windows;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    /// <summary>
    /// Interaction logic for CropEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(CropActivity))]
    public partial class CropEditor : ActivityPropertyPane
    {
        public CropEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += CropEditor_ActivityChanged;
            this.ActivityChanging += CropEditor_ActivityChanging;
            this.ActivityValidating += CropEditor_ActivityValidating;
        }

        /// <summary>
        /// Stored in DataContext rather than a field, so the XAML bindings and this property refer
        /// to the same object. The getter yields null when the context is anything other than a
        /// CropBinder.
        /// </summary>
        public CropBinder Binder
        {
            get
            {
                return this.DataContext as CropBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void CropEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so every early return below leaves the pane invalid. Checks run in
            // order and stop at the first empty field: for example, a filled source with an empty
            // destination never reaches Top. Only emptiness is tested, so non-numeric text passes
            // here.
            args.IsValid = false;

            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorSourceImageEmpty))
                return;

            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorDestinationImageEmpty))
                return;

            if (!Validate(txtTop, !string.IsNullOrEmpty(txtTop.Text), AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingTop))
                return;

            if (!Validate(txtLeft, !string.IsNullOrEmpty(txtLeft.Text), AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingLeft))
                return;

            if (!Validate(txtWidth, !string.IsNullOrEmpty(txtWidth.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtWidthMissing))
                return;

            if (!Validate(txtHeight, !string.IsNullOrEmpty(txtHeight.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtHightMissing))
                return;

            args.IsValid = true;
        }

        private void CropEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Needs ActivityChanged to have set a CropBinder first, otherwise Binder is null here.
            Binder.Save(args.Parameters, this);
        }

        private void CropEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as CropBinder;
            this.dataExpander.IsExpanded = true;
        }
    }
}

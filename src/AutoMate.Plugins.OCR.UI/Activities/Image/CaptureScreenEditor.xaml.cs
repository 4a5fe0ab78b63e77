using System.Windows;
using System.Windows.Controls;
using AutoMate.Plugins;
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Activities.Image;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Resources.Plugins.OCR;
using AutoMate.Plugins.UI.WPF.Controls;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(CaptureScreenActivity), AutowireBinder = true)]
    public partial class CaptureScreenEditor : ActivityPropertyPane
    {
        /// <summary>
        /// The editor only reacts to the three pane events: Changed loads the binder, Changing
        /// saves it and Validating checks the fields.
        /// </summary>
        public CaptureScreenEditor()
        {
            InitializeComponent();

            // Bind to events
            ActivityChanged += new ActivityChangedEventHandler(CaptureScreenEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(CaptureScreenEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(CaptureScreenEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the Binder
        /// </summary>
        public CaptureScreenBinder Binder
        {
            // Returns null when DataContext holds anything other than a CaptureScreenBinder, so
            // handlers that use Binder expect ActivityChanged to have run first.
            get { return DataContext as CaptureScreenBinder; }
            set { DataContext = value; }
        }

        #region Events

        #region ActivityValidating
        /// <summary>
        /// Called by the ActivityEditor implements ActivityValidate
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityValidateEventArgs</param>
        private void CaptureScreenEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so that each early return below leaves the activity rejected; only
            // reaching the end marks it valid.
            args.IsValid = false;

            // The desktop field is required only for the selected-window capture type.
            if (Binder.CaptureType == CaptureType.SelectedWindow)
            {
                if (!Validate(txtDesktop, !string.IsNullOrEmpty(txtDesktop.Text), R.ErrortxtDesktopEmpty)) return;
             }

            // Region capture needs all four bounds. They are checked in the order top, left,
            // width, height, and the first empty one stops validation and is reported.
            if (Binder.CaptureType == CaptureType.Region)
            {
                // Only emptiness is checked here; the text is not parsed as a number.
                if (!Validate(txtY, !string.IsNullOrEmpty(txtY.Text), R.ErrorOCRMissingTop)) return;
                if (!Validate(txtX, !string.IsNullOrEmpty(txtX.Text), R.ErrorOCRMissingLeft)) return;
                if (!Validate(txtWidth, !string.IsNullOrEmpty(txtWidth.Text), R.ErrortxtWidthMissing)) return;
                if (!Validate(txtHeight, !string.IsNullOrEmpty(txtHeight.Text), R.ErrortxtHightMissing)) return;
            }

            // A destination image is required for every capture type.
            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), R.ErrorDestinationImageEmpty)) return;
        

            args.IsValid = true;
        }
        #endregion

        #region ActivityChanging
        /// <summary>
        /// Called by the ActivityEditor when ActivityChanging
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityChangingEventArgs</param>
        private void CaptureScreenEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Save the editor's properties into the parameters for the activity.
            this.Binder.Save(args.Parameters, this);
        }
        #endregion

        #region ActivityChanged
        /// <summary>
        /// Called by the ActivityEditor implements ActyivityChanged
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityChangedEventArgs</param>
        private void CaptureScreenEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Load the Binder for the activity being edited
            this.Binder = args.Binder as CaptureScreenBinder;

            // Expand the data expander
            this.dataExpander.IsExpanded = true;
        }
        #endregion

        #endregion
    }
}

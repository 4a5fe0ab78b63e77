/*
 * Property pane for the image-recognition activity, driven by three host events. ActivityChanged
 * installs the activity's ImageRecognizeBinder as DataContext. ActivityValidating requires four
 * text boxes, and ActivityChanging has the binder save its values into the activity parameters.
 * Validation does not branch on the binder, so all four fields are required every time. A
 * tolerance slider and its text box are kept in step: each handler copies a new value to its
 * partner and disables the slider when conversion fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AutoMate.Plugins;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Resources.Plugins.OCR;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(AutoMate.Plugins.OCR.Activities.Image.ImageRecognizeActivity))]
    public partial class ImageRecognizeEditor : ActivityPropertyPane
    {
        public ImageRecognizeEditor()
        {
            // Creates the named controls from the XAML, including txtTolerance and
            // sliToleranceScale used by the handlers below.
            InitializeComponent();

            // Bind to events
            ActivityChanged += new ActivityChangedEventHandler(ImageRecognizeEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(ImageRecognizeEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(ImageRecognizeEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the Binder
        /// </summary>
        public ImageRecognizeBinder Binder
        {
            // The as operator yields null if DataContext is not an ImageRecognizeBinder; the
            // setter makes the binder the DataContext inherited by the pane's WPF bindings.
            get { return DataContext as ImageRecognizeBinder; }
            set { DataContext = value; }
        }

        #region Events

        #region ActivityValidating
        /// <summary>
        /// Called by the ActivityEditor implements ActivityValidate
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityValidateEventArgs</param>
        private void ImageRecognizeEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Set false first so that any early return leaves the activity invalid.
            args.IsValid = false;

            // Checks run in a fixed order: haystack image, needle image, tolerance, dataset. The
            // first empty box makes Validate return false and ends the handler, so later fields
            // are not checked.
            if (!Validate(txtHaystackImage, !string.IsNullOrEmpty(txtHaystackImage.Text), R.ErrorHaystackImageeEmpty)) return;
           if (!Validate(txtneedleImage, !string.IsNullOrEmpty(txtneedleImage.Text), R.ErrorneedleImageEmpty)) return;

            // Only emptiness is checked here; a non-numeric tolerance passes this step, even
            // though txtTolerance_TextChanged disables the slider for it.
            if (!Validate(txtTolerance, !string.IsNullOrEmpty(txtTolerance.Text), R.ErrortxtToleranceEmpty)) return;


            if (!Validate(txtDataset, !string.IsNullOrEmpty(txtDataset.Text), R.ErrortxtDatasetEmpty)) return;
           

            // Reached only when all four boxes contain text.
            args.IsValid = true;
        }
        #endregion

        #region ActivityChanging
        /// <summary>
        /// Called by the ActivityEditor when ActivityChanging
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityChangingEventArgs</param>
        private void ImageRecognizeEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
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
        private void ImageRecognizeEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Load the Binder for the activity being edited
            this.Binder = args.Binder as ImageRecognizeBinder;

            // Expand the data expander
            this.dataExpander.IsExpanded = true;
        }
        #endregion

        #endregion

        private void sliToleranceScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The result is discarded; NaN or a value beyond the Int32 range throws
                // OverflowException and disables the slider. Otherwise the double, e.g. 12.5, is
                // written to the box as-is.
                Convert.ToInt32(e.NewValue);
                txtTolerance.Text = e.NewValue.ToString();
            }
            catch (Exception)
            {
                sliToleranceScale.IsEnabled = false;

            }
        }

        private void txtTolerance_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                // Unparsable text, such as an empty box, throws FormatException and disables the
                // slider; a number like "40" moves the slider, coerced to its Minimum/Maximum, and
                // re-enables it.
                sliToleranceScale.Value = Convert.ToDouble(txtTolerance.Text);
                txtTolerance.Text = e.NewValue.ToString();

                sliToleranceScale.IsEnabled = true;

            }
            catch (Exception)
            {
                sliToleranceScale.IsEnabled = false;

            }

        }


    }
}

/*
 * Property pane for the filter activity, driven by three host events. ActivityChanged makes the
 * activity's FilterBinder the DataContext. ActivityValidating requires the source and destination
 * image boxes, plus one amount box chosen by the binder's FilterType. ActivityChanging has the
 * binder save its values into the activity parameters. Two slider/text-box pairs are kept in step:
 * each handler copies a new value to its partner and disables the slider when the value cannot be
 * converted. Validation and saving use the binder last assigned to the Binder property, which
 * ActivityChanged sets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AutoMate.Plugins;
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Resources.Plugins.OCR;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(AutoMate.Plugins.OCR.Activities.Image.FilterActivity))]
    public partial class FilterEditor : ActivityPropertyPane
    {
        public FilterEditor()
        {
            // Loads the XAML, which creates the named controls (txtSharp, sliSharpScale and the
            // rest) that the handlers below read and write.
            InitializeComponent();

            // Bind to events
            ActivityChanged += new ActivityChangedEventHandler(FilterEditor_ActivityChanged);
            ActivityChanging += new ActivityChangingEventHandler(FilterEditor_ActivityChanging);
            ActivityValidating += new ActivityValidateEventHandler(FilterEditor_ActivityValidating);
        }

        /// <summary>
        /// Gets or sets the Binder
        /// </summary>
        public FilterBinder Binder
        {
            // The as operator yields null when DataContext holds anything other than a
            // FilterBinder; the setter makes the binder the DataContext that the pane's WPF
            // bindings inherit.
            get { return DataContext as FilterBinder; }
            set { DataContext = value; }
        }

        #region Events

        #region ActivityValidating
        /// <summary>
        /// Called by the ActivityEditor implements ActivityValidate
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityValidateEventArgs</param>
        private void FilterEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that every early return below leaves the activity rejected; only
            // reaching the end marks it valid.
            args.IsValid = false;

            // Each Validate call gets the control, whether its text is non-empty, and a resource
            // message; a false result ends the handler at the first failing field.
            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), R.ErrorSourceImageEmpty)) return;
           
            // FilterType decides which amount box is required: with Sharp an empty txtSharp fails
            // while txtSmooth goes unchecked, the reverse holds for Smooth, and any other type
            // checks only the two image paths.
            if (Binder.FilterType == FilterType.Sharp)
            {
                if (!Validate(txtSharp, !string.IsNullOrEmpty(txtSharp.Text), R.ErrortxtSharpEmpty)) return;
               }

            if (Binder.FilterType == FilterType.Smooth)
            {
                if (!Validate(txtSmooth, !string.IsNullOrEmpty(txtSmooth.Text), R.ErrortxtSmoothEmpty)) return;
               }

            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), R.ErrorDestinationImageEmpty)) return;
           

            // Reached only when every required box for the current FilterType contains text.
            args.IsValid = true;
        }
        #endregion

        #region ActivityChanging
        /// <summary>
        /// Called by the ActivityEditor when ActivityChanging
        /// </summary>
        /// <param name="sender">ActivityEditor object</param>
        /// <param name="args">ActivityChangingEventArgs</param>
        private void FilterEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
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
        private void FilterEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // Load the Binder for the activity being edited
            this.Binder = args.Binder as FilterBinder;

            // Expand the data expander
            this.dataExpander.IsExpanded = true;
        }
        #endregion

        #endregion

        private void sliSharpScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The converted value is discarded; the call throws OverflowException only when
                // the slider value is NaN or outside the Int32 range, and then the slider is
                // disabled instead of the text being updated.
                Convert.ToInt32(e.NewValue);
                // The text comes from the double itself, so a value of 3.5 is written as "3.5",
                // not rounded to an integer.
                txtSharp.Text = e.NewValue.ToString();
            }
            catch (Exception)
            {
                sliSharpScale.IsEnabled = false;

            }
        }

        private void txtSharp_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliSharpScale.Value = Convert.ToDouble(txtSharp.Text);
                txtSharp.Text = e.NewValue.ToString();

                sliSharpScale.IsEnabled = true;

            }
            catch (Exception)
            {
                sliSharpScale.IsEnabled = false;

            }

        }
        /// <summary>
        /// Same pairing as the sharp handlers, applied to sliSmoothScale and txtSmooth.
        /// </summary>
        private void sliSmoothpScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtSmooth.Text = e.NewValue.ToString();
            }
            catch (Exception)
            {
                sliSmoothScale.IsEnabled = false;

            }
        }

        private void txtSmooth_TextChanged(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                // Same parsing rule as txtSharp_TextChanged: unparsable text disables
                // sliSmoothScale, and a number moves the slider and re-enables it.
                sliSmoothScale.Value = Convert.ToDouble(txtSmooth.Text);
                txtSmooth.Text = e.NewValue.ToString();

                sliSmoothScale.IsEnabled = true;

            }
            catch (Exception)
            {
                sliSmoothScale.IsEnabled = false;

            }

        }

     }
}

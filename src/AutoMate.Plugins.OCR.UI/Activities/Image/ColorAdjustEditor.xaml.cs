/*
 * Property pane for the color-adjust activity: it binds a ColorAdjustBinder as its data context,
 * checks the required text boxes before the activity is accepted, and hands the parameters to the
 * binder's Save when the activity changes. Each numeric setting is shown as a slider paired with a
 * text box. Slider handlers copy the slider value into the box, and text handlers parse the box
 * back into the slider. When a conversion fails, the slider is disabled until the box holds
 * parseable text again. A separate group of slider handlers keeps the latest value of each slider
 * in the private fields.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using System;

using R = AutoMate.Resources.Plugins.OCR.R;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(AutoMate.Plugins.OCR.Activities.Image.ColorAdjustActivity))]
    public partial class ColorAdjustEditor : ActivityPropertyPane
    {
        #region Fields
        /// <summary>
        /// Latest slider positions, each written by its own ValueChanged handler. All start at zero
        /// until a slider moves.
        /// </summary>
        Double blue = 0;
        Double red = 0;
        Double green = 0;
        /// <summary>
        /// Written by two handlers, the plain brightness slider and the HSB brightness slider, so
        /// it holds whichever of the two moved last.
        /// </summary>
        Double brightness = 0;
        Double contrast = 0;
        Double sharpen = 0;
        Double smooth = 0;
        Double hue = 0;
        Double sat = 0;

        #endregion

        #region Constructor
        /// <summary>
        /// The three base-class events are hooked here, so the pane reacts to load, save and
        /// validation without any further wiring by the host.
        /// </summary>
        public ColorAdjustEditor() : base()
        {
            InitializeComponent();
            base.ActivityChanged += new ActivityChangedEventHandler(ColorAdjustEditor_ActivityChanged);
            base.ActivityChanging += new ActivityChangingEventHandler(ColorAdjustEditor_ActivityChanging);
            base.ActivityValidating += new ActivityValidateEventHandler(ColorAdjustEditor_ActivityValidating);
        }

        /// <summary>
        /// Reads the data context through "as", so it yields null whenever the context is not a
        /// ColorAdjustBinder. The validating and changing handlers dereference it, so they need a
        /// binder to be set first.
        /// </summary>
        public ColorAdjustBinder Binder
        {
            get { return this.DataContext as ColorAdjustBinder; }
            set { this.DataContext = value; }
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Checks run in a fixed order: source image, then the boxes for the current adjust type,
        /// then destination image. The first failing check returns early, leaving IsValid false, so
        /// only one problem is reported per attempt.
        /// </summary>
        void ColorAdjustEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts pessimistic, so that every early return below counts as a rejection without
            // setting the flag again.
            args.IsValid = false;
            if (!Validate(txtSourceImage, string.IsNullOrEmpty(txtSourceImage.Text) == false, R.ErrorSourceImageEmpty)) return;
            // In Color mode the color model picks which three boxes are required: the
            // RGB-suffixed-HSB boxes under RGB, and hue, saturation and brightness under HSB.
            if (this.Binder.ColorAdjustType == ColorAdjustType.Color)
            {
                if (Binder.ColorModel == ColorModel.RGB)
                {
                    if (!Validate(txtRedHSB, string.IsNullOrEmpty(txtRedHSB.Text) == false, R.ErrortxtRedEmpty)) return;
                    if (!Validate(txtGreenHSB, string.IsNullOrEmpty(txtGreenHSB.Text) == false, R.ErrortxtGreenEmpty)) return;
                    if (!Validate(txtBlueHSB, string.IsNullOrEmpty(txtBlueHSB.Text) == false, R.ErrortxtBlueEmpty)) return;
                }
                if (Binder.ColorModel == ColorModel.HSB)
                {
                    if (!Validate(txtHue, string.IsNullOrEmpty(txtHue.Text) == false, R.ErrortxtHueEmpty)) return;
                    if (!Validate(txtSat, string.IsNullOrEmpty(txtSat.Text) == false, R.ErrortxtSatEmpty)) return;
                    if (!Validate(txtBri, string.IsNullOrEmpty(txtBri.Text) == false, R.ErrortxtBrightEmpty)) return;
                }
            }
            // These branches test the same property and do not overlap, so only one of them adds
            // checks. Any other adjust type is checked only for its source and destination images.
            if (this.Binder.ColorAdjustType == ColorAdjustType.RGB)
            {
                if (!Validate(txtRed, string.IsNullOrEmpty(txtRed.Text) == false, R.ErrortxtRedEmpty)) return;
                if (!Validate(txtGreen, string.IsNullOrEmpty(txtGreen.Text) == false, R.ErrortxtGreenEmpty)) return;
                if (!Validate(txtBlue, string.IsNullOrEmpty(txtBlue.Text) == false, R.ErrortxtBlueEmpty)) return;
            }
            if (this.Binder.ColorAdjustType == ColorAdjustType.Brightness)
            {
                if (!Validate(txtBright, string.IsNullOrEmpty(txtBright.Text) == false, R.ErrortxtBrightEmpty)) return;
            }
            if (this.Binder.ColorAdjustType == ColorAdjustType.Contrast)
            {
                if (!Validate(txtContrast, string.IsNullOrEmpty(txtContrast.Text) == false, R.ErrortxtContrastEmpty)) return;
            }
            if (!Validate(txtDestinationImage, string.IsNullOrEmpty(txtDestinationImage.Text) == false, R.ErrorDestinationImageEmpty)) return;
            // Reached only when every check above passed.
            args.IsValid = true;
        }

        /// <summary>
        /// Passes the parameters together with the pane itself, so the binder's Save can work from
        /// the pane as well as from the data context.
        /// </summary>
        void ColorAdjustEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            this.Binder.Save(args.Parameters, this);
        }

        void ColorAdjustEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // A binder of any other type becomes null here, which later makes Binder null for the
            // validating and changing handlers.
            this.Binder = args.Binder as ColorAdjustBinder;
            // Opens the data expander each time a new activity is loaded, so its controls are
            // visible.
            dataExpander.IsExpanded = true;
        }
        #endregion
        #region slider event
        /// <summary>
        /// This handler and the nine below only record the new value in a field. The text-syncing
        /// handlers further down are separate.
        /// </summary>
        private void sliRedScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.red = e.NewValue;
        }

        private void sliGreenScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.green = e.NewValue;
        }

        private void sliBlueScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.blue = e.NewValue;
        }

        private void sliBrightnessScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.brightness = e.NewValue;
        }

        private void sliContrastScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.contrast = e.NewValue;
        }

        private void sliSharpenScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.sharpen = e.NewValue;
        }

        private void sliSmoothScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.smooth = e.NewValue;
        }

        private void sliBriScaleHSB_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.brightness = e.NewValue;
        }

        private void sliSatScaleHSB_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.sat = e.NewValue;
        }

        private void sliHueScaleHSB_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            this.hue = e.NewValue;
        }
        #endregion
        #region Event Text and slide
        /// <summary>
        /// Convert.ToInt32 is called only for its exception. It throws OverflowException for NaN or
        /// for values outside the Int32 range, and the slider is then disabled. For example, 37.6
        /// passes and the box gets "37.6" in the current culture's format.
        /// </summary>
        private void sliContrastScale_ValueChanged_1(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtContrast.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliContrastScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses the box with the current culture, matching the culture Double.ToString used when
        /// the slider wrote it. Text such as "" or "abc" throws FormatException, which disables the
        /// slider. Once a later edit parses, the slider is enabled again.
        /// </summary>
        private void txtContrast_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliContrastScale.Value = Convert.ToDouble(txtContrast.Text);
                txtContrast.Text = e.NewValue.ToString();
                // This is the only place in the contrast pair that sets IsEnabled to true. A
                // slider disabled by an out-of-range value therefore stays disabled until the box
                // receives valid text.
                sliContrastScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliContrastScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same pattern as the contrast slider handler: an Int32 range check, then the value is
        /// copied into the brightness box.
        /// </summary>
        private void sliBrightScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtBright.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliBrightScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Same pattern as the contrast text handler, applied to the brightness box and slider.
        /// </summary>
        private void txtBright_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliBrightScale.Value = Convert.ToDouble(txtBright.Text);
                txtBright.Text = e.NewValue.ToString();
                sliBrightScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliBrightScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Uses the same parse, assign and re-enable steps for hue. It targets sliHueScale, while
        /// the field-recording hue handler above is named for sliHueScaleHSB.
        /// </summary>
        private void txtHue_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliHueScale.Value = Convert.ToDouble(txtHue.Text);
                txtHue.Text = e.NewValue.ToString();
                sliHueScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliHueScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the hue slider value into txtHue, or disables the slider when the value does not
        /// fit an Int32.
        /// </summary>
        private void sliHueScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtHue.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliHueScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the saturation slider value into txtSat after the same Int32 range check.
        /// </summary>
        private void sliSatScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtSat.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliSatScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtSat into the saturation slider and re-enables the slider on success.
        /// </summary>
        private void txtSat_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliSatScale.Value = Convert.ToDouble(txtSat.Text);
                txtSat.Text = e.NewValue.ToString();
                sliSatScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliSatScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtBri into sliBriScale. This is a different slider from sliBrightScale, which
        /// the brightness adjust type uses.
        /// </summary>
        private void txtBri_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliBriScale.Value = Convert.ToDouble(txtBri.Text);
                txtBri.Text = e.NewValue.ToString();
                sliBriScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliBriScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies sliBriScale into txtBri, the box checked under the HSB color model.
        /// </summary>
        private void sliBriScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtBri.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliBriScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the slider value into txtRedHSB, which is checked under Color mode with the RGB
        /// model, and disables sliRedHSBScale on failure.
        /// </summary>
        private void sliRedScale_ValueChanged_1(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtRedHSB.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliRedHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtRedHSB into sliRedHSBScale. Like every text handler here, it can only turn its
        /// slider back on after a successful parse.
        /// </summary>
        private void txtRedHSB_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliRedHSBScale.Value = Convert.ToDouble(txtRedHSB.Text);
                txtRedHSB.Text = e.NewValue.ToString();
                sliRedHSBScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliRedHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the slider value into txtGreenHSB after the Int32 range check.
        /// </summary>
        private void sliGreenHSBScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtGreenHSB.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliGreenHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtGreenHSB into sliGreenHSBScale and re-enables it on success.
        /// </summary>
        private void txtGreenHSB_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliGreenHSBScale.Value = Convert.ToDouble(txtGreenHSB.Text);
                txtGreenHSB.Text = e.NewValue.ToString();
                sliGreenHSBScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliGreenHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the slider value into txtBlueHSB after the Int32 range check.
        /// </summary>
        private void sliBlueHSBScale_ValueChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtBlueHSB.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliBlueHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtBlueHSB into sliBlueHSBScale and re-enables it on success.
        /// </summary>
        private void txtBlueHSB_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliBlueHSBScale.Value = Convert.ToDouble(txtBlueHSB.Text);
                txtBlueHSB.Text = e.NewValue.ToString();
                sliBlueHSBScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliBlueHSBScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtRed, the box validated for the RGB adjust type, into sliRedScale. This is the
        /// same slider whose first handler records the red field.
        /// </summary>
        private void txtRed_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliRedScale.Value = Convert.ToDouble(txtRed.Text);
                txtRed.Text = e.NewValue.ToString();
                sliRedScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliRedScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies sliRedScale into txtRed. It is a separate handler from sliRedScale_ValueChanged,
        /// which only stores the value in the red field.
        /// </summary>
        private void sliRedScale_ValueChanged_2(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtRed.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliRedScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtGreen into sliGreenScale, disabling the slider when the text is not a number.
        /// </summary>
        private void txtGreen_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliGreenScale.Value = Convert.ToDouble(txtGreen.Text);
                txtGreen.Text = e.NewValue.ToString();
                sliGreenScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliGreenScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the slider value into txtGreen after the Int32 range check.
        /// </summary>
        private void sliGreenScale_ValueChanged_1(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtGreen.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliGreenScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Parses txtBlue into sliBlueScale, disabling the slider when the text is not a number.
        /// </summary>
        private void txtBlue_TextChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<string> e)
        {
            try
            {
                sliBlueScale.Value = Convert.ToDouble(txtBlue.Text);
                txtBlue.Text = e.NewValue.ToString();
                sliBlueScale.IsEnabled = true;
            }
            catch (System.Exception)
            {
                sliBlueScale.IsEnabled = false;
            }
        }

        /// <summary>
        /// Copies the slider value into txtBlue, or disables sliBlueScale when the value does not
        /// fit an Int32.
        /// </summary>
        private void sliBlueScale_ValueChanged_1(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Convert.ToInt32(e.NewValue);
                txtBlue.Text = e.NewValue.ToString();
            }
            catch (System.Exception)
            {
                sliBlueScale.IsEnabled = false;
            }
        }
        #endregion
    }
}

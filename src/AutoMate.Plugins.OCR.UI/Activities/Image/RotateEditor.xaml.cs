/*
 * Property pane for the rotate activity. Loading an activity makes its rotate binder the data
 * context for the XAML fields, and changing activity saves them into the outgoing parameters.
 * Validation requires the source and destination paths plus, for a custom rotation, a degree
 * value.
 */
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Plugins.OCR.Activities.Image;
using AutoMate.Resources.Plugins;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    /// <summary>
    /// Interaction logic for RotateEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(RotateActivity))]
    public partial class RotateEditor : ActivityPropertyPane
    {
        public RotateEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += RotateEditor_ActivityChanged;
            this.ActivityChanging += RotateEditor_ActivityChanging;
            this.ActivityValidating += RotateEditor_ActivityValidating;
        }

        public RotateBinder Binder
        {
            get
            {
                return this.DataContext as RotateBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void RotateEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid, so the first empty field ends validation with IsValid still false.
            args.IsValid = false;

            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorSourceImageEmpty))
                return;

            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorDestinationImageEmpty))
                return;

            // Read after the path checks pass, which assumes ActivityChanged has already installed
            // a RotateBinder.
            RotateBinder activityBinder = Binder;

            // The degree box matters only for the Custom rotate type, so any other type with an
            // empty degree field still validates. The text is checked for emptiness only, not as a
            // number.
            if (activityBinder.RotateType == RotateType.Custom)
            {
                if (!Validate(txtCustomDegree, !string.IsNullOrEmpty(txtCustomDegree.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtCustomDegreeMissing))
                    return;
            }

            args.IsValid = true;
        }

        private void RotateEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void RotateEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as RotateBinder;
            this.dataExpander.IsExpanded = true;
        }
    }
}

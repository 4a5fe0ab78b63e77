/*
 * Property pane for the merge activity, which takes two source images and a destination. Loading
 * an activity installs its merge binder as the data context, and changing activity saves the
 * fields into the outgoing parameters through that binder. Validation requires all three paths to
 * be non-empty.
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
    /// Interaction logic for MergeEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(MergeActivity))]
    public partial class MergeEditor : ActivityPropertyPane
    {
        public MergeEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += MergeEditor_ActivityChanged;
            this.ActivityChanging += MergeEditor_ActivityChanging;
            this.ActivityValidating += MergeEditor_ActivityValidating;
        }

        public MergeBinder Binder
        {
            get
            {
                return this.DataContext as MergeBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void MergeEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Invalid by default so any early return keeps it so. Both source fields use the same
            // empty-source message, so only the control passed to Validate distinguishes which one
            // is missing.
            args.IsValid = false;

            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorSourceImageEmpty))
                return;

            if (!Validate(txtSourceImage2, !string.IsNullOrEmpty(txtSourceImage2.Text), AutoMate.Resources.Plugins.OCR.R.ErrorSourceImageEmpty))
                return;

            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorDestinationImageEmpty))
                return;

            args.IsValid = true;
        }

        private void MergeEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Relies on ActivityChanged having set a MergeBinder. If args.Binder was another type,
            // Binder is null here.
            Binder.Save(args.Parameters, this);
        }

        private void MergeEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as MergeBinder;
            this.dataExpander.IsExpanded = true;
        }
    }
}

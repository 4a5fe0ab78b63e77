/*
 * Property pane for FlipActivity that keeps a FlipBinder as its WPF DataContext and works only
 * through three base-class events. Changing the activity installs the new binder. Leaving it has
 * the binder save into the event's parameters. Validating requires both image paths. Save is
 * called through Binder, so ActivityChanged must have supplied a FlipBinder first.
 */
using AutoMate.Plugins.OCR.Activities.Image;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using System.Windows.Controls;
using AR = AutoMate.Resources.Plugins.OCR.R;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(FlipActivity))]
    public partial class FlipEditor : ActivityPropertyPane
    {
        public FlipEditor()
        {
            InitializeComponent();
            ActivityChanged += FlipEditor_ActivityChanged;
            ActivityChanging += FlipEditor_ActivityChanging;
            ActivityValidating += FlipEditor_ActivityValidating;
        }

        public FlipBinder Binder
        {
            // The `as` cast yields null whenever the DataContext is not a FlipBinder.
            get { return DataContext as FlipBinder; }
            set { DataContext = value; }
        }

        private void FlipEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts invalid so that any early return below leaves the activity rejected. The
            // checks run in order and stop at the first empty box.
            args.IsValid = false;
            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AR.ErrorSourceImageEmpty)) return;
            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AR.ErrorDestinationImageEmpty)) return;
            args.IsValid = true;
        }
        private void FlipEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }
        private void FlipEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            // A binder of any other type becomes null here, and the next save would then run on a
            // null Binder.
            Binder = args.Binder as FlipBinder;
            dataExpander.IsExpanded = true;
        }
    }
}

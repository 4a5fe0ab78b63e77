/*
 * Property pane for ResizeActivity, wired like the flip editor: ActivityChanged installs a
 * ResizeBinder as DataContext, and ActivityChanging saves through it. Its validation also checks
 * the size fields that the binder's ResizeType selects. Text boxes for the unselected modes are
 * never checked, so they may stay empty.
 */
using AutoMate.Plugins.OCR.Activities.Image;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using System.Windows.Controls;
using AR = AutoMate.Resources.Plugins.OCR.R;
namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    [ActivityPresentation(Presents = typeof(ResizeActivity))]
    public partial class ResizeEditor : ActivityPropertyPane
    {
        public ResizeEditor()
        {
            InitializeComponent();
            ActivityChanged += ResizeEditor_ActivityChanged;
            ActivityChanging += ResizeEditor_ActivityChanging;
            ActivityValidating += ResizeEditor_ActivityValidating;
        }

        public ResizeBinder Binder
        {
            get { return DataContext as ResizeBinder; }
            set { DataContext = value; }
        }

        private void ResizeEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Stays false unless every check, including those for the chosen mode, passes.
            args.IsValid = false;
            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AR.ErrorSourceImageEmpty)) return;
            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AR.ErrorDestinationImageEmpty)) return;
            // Read once, because each Binder access recasts the DataContext.
            ResizeBinder binder = Binder;
            // Resolution needs both width and height. An empty height with a filled width still
            // fails at the second check.
            if (binder.ResizeType == Plugins.OCR.Actions.ResizeType.Resolution)
            {
                if (!Validate(txtWidth, !string.IsNullOrEmpty(txtWidth.Text), AR.ErrortxtWidthMissing)) return;
                if (!Validate(txtHight, !string.IsNullOrEmpty(txtHight.Text), AR.ErrortxtHightMissing)) return;               
            }
            // For example, ResizeType Percentage with txtPercentage empty returns here with
            // IsValid false, even if the width and height boxes are filled.
            if (binder.ResizeType == Plugins.OCR.Actions.ResizeType.Percentage)
            {
                if (!Validate(txtPercentage, !string.IsNullOrEmpty(txtPercentage.Text), AR.ErrortxtPercentageMissing)) return;
            }
            // A ResizeType matching none of the three branches needs only the two image paths.
            if (binder.ResizeType == Plugins.OCR.Actions.ResizeType.DiskSize)
            {
                if (!Validate(txtDiskSize, !string.IsNullOrEmpty(txtDiskSize.Text), AR.ErrortxtDiskSizeMissing)) return;
              
            }
            args.IsValid = true;
        }
        private void ResizeEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            // Runs only after ActivityChanged has set Binder.
            Binder.Save(args.Parameters, this);
        }
        private void ResizeEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as ResizeBinder;
            dataExpander.IsExpanded = true;
        }
    }
}

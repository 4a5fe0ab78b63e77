/*
 * Edits the settings of an image conversion activity through a `ConvertBinder` held as the pane's
 * `DataContext`. The host raises three events: ActivityChanged loads the binder, ActivityChanging
 * writes the binder back into the activity parameters, and ActivityValidating requires non-empty
 * source and destination paths. A change of the conversion-type combo box rewrites the destination
 * path's extension to match the chosen type.
 */
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Resources.Plugins.OCR;
using System;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    /// <summary>
    /// Interaction logic for ConvertEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(Plugins.OCR.Activities.Image.ConvertActivity))]
    public partial class ConvertEditor
    {
        public ConvertEditor()
        {
            InitializeComponent();
            ActivityChanged += ConvertEditor_ActivityChanged;
            ActivityChanging += ConvertEditor_ActivityChanging;
            ActivityValidating += ConvertEditor_ActivityValidating;
        }

        /// <summary>
        /// Reads and writes `DataContext`, so this returns null whenever `DataContext` is not a
        /// `ConvertBinder`.
        /// </summary>
        public ConvertBinder Binder
        {
            get => DataContext as ConvertBinder;
            set => DataContext = value;
        }

        private void ConvertEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            // Starts as invalid so that any early return below leaves the activity rejected; only
            // passing both checks reaches the true assignment.
            args.IsValid = false;
            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), R.ErrorSourceImageEmpty)) return;
            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), R.ErrorDestinationImageEmpty)) return;

            args.IsValid = true;
        }

        private void ConvertEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void ConvertEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as ConvertBinder;
            dataExpander.IsExpanded = true;
        }
        /// <summary>
        /// Swaps the extension of the destination path for the lower-cased selected conversion
        /// type, keeping the rest of the path unchanged.
        /// </summary>
        private void GUIState()
        {
            try
            {
                var extensionIndex = txtDestinationImage.Text.LastIndexOf('.');
                // A dot counts as an extension only if it comes after the last slash or backslash.
                // For example, `C:\out\scan.png` becomes `C:\out\scan`, but `C:\a.b\file` is kept
                // whole because its dot (index 4) precedes the backslash (index 5). With no dot,
                // both indexes can be -1, so the whole text is kept.
                var file = extensionIndex > txtDestinationImage.Text.LastIndexOfAny(new[] { '\\', '/' }) ? txtDestinationImage.Text.Substring(0, extensionIndex) : txtDestinationImage.Text;
                txtDestinationImage.Text = file + "." + cmbConvertType.SelectedValue.ToString().ToLower();
            }
            catch (System.Exception)
            {
                // If building the name throws, for example when no value is selected, an empty
                // destination falls back to `.bmp`; a non-empty destination is left as it was.
                if (string.IsNullOrEmpty(txtDestinationImage.Text))
                {
                    txtDestinationImage.Text = ".bmp";
                }
            }
        }

        private void OncmbSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            GUIState();
        }
    }
}

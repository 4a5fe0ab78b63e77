/*
 * Property pane for the insert activity, which overlays either an image or a text string onto a
 * source image. The constructor fills a sorted font list and a colour list built by reflection
 * over the WPF Colors class, and assigns them to the font and colour combo boxes. Loading an
 * activity makes its insert binder the data context, and changing activity saves the fields
 * through that binder. Validation picks which fields must be filled from the binder's insert type
 * and overlay position.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Controls;
using AutoMate.Plugins.OCR.Actions;
using AutoMate.Plugins.OCR.Binders.Image;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;
using AutoMate.Plugins.UI.WPF.Controls;
using AutoMate.Plugins.OCR.Activities.Image;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using AutoMate.Resources;
using AutoMate.Resources.Plugins;

namespace AutoMate.Plugins.OCR.UI.Activities.Image
{
    /// <summary>
    /// Interaction logic for InsertEditor.xaml
    /// </summary>
    [ActivityPresentation(Presents = typeof(InsertActivity))]
    public partial class InsertEditor : ActivityPropertyPane
    {
        /// <summary>
        /// One instance is kept for the pane's lifetime, and LoadSystemFonts refills it in place so
        /// the combo box bound to it sees the change.
        /// </summary>
        private ObservableCollection<FontFamily> _systemFonts = new ObservableCollection<FontFamily>();
        public ObservableCollection<FontFamily> SystemFonts { get { return this._systemFonts; } }
        public void LoadSystemFonts()
        {
            // Cleared first so calling LoadSystemFonts again does not duplicate entries. Fonts are
            // then ordered by their string form.
            this._systemFonts.Clear();
            var fontlist = Fonts.SystemFontFamilies
                            .OrderBy(f => f.ToString());

            foreach (var fnt in fontlist)
                this._systemFonts.Add(fnt);
        }

        public class RowColor
        {
            public RowColor()
            {
                // This default brush is replaced whenever the object initializer in LoadColors
                // sets FillColor.
                FillColor = new SolidColorBrush();
            }
            public SolidColorBrush FillColor { get; set; }
            public string ColorName { get; set; }
        }

        public class ColorUtils
        {
            public static List<string> SimpleColorList
            {
                get
                {
                    // Builds a new list on each read, with one entry per public property of Colors
                    // in the order reflection returns them. Each name is a predefined colour name
                    // such as Red.
                    List<string> colorNames = new List<string>();
                    foreach (var prop
                      in typeof(System.Windows.Media.Colors).GetProperties())
                    {
                        colorNames.Add(prop.Name);
                    }
                    return colorNames;
                }
            }

            public static ObservableCollection<RowColor> LoadColors()
            {
                // Each name is turned into a brush by BrushConverter, which accepts named colours,
                // so a row carries a swatch beside its name.
                var all = SimpleColorList.Select(color => new RowColor
                {
                    FillColor = ConvertToSolidColorBrush(color),
                    ColorName = color
                })
              ;

                return new ObservableCollection<RowColor>(all);
            }

            private static SolidColorBrush ConvertToSolidColorBrush(string colorName)
            {
                BrushConverter converter = new BrushConverter();
                // The as cast yields null if the converter produces some other brush type.
                return converter.ConvertFromString(colorName) as SolidColorBrush;
            }
        }


        public InsertEditor()
        {
            this.InitializeComponent();
            this.ActivityChanged += InsertEditor_ActivityChanged;
            this.ActivityChanging += InsertEditor_ActivityChanging;
            this.ActivityValidating += InsertEditor_ActivityValidating;

            LoadSystemFonts();
            cmbFont.ItemsSource = this.SystemFonts;
            // Font and colour sources are set in code rather than bound, so they are ready before
            // any activity is loaded.
            cmbColor.ItemsSource = InsertEditor.ColorUtils.LoadColors();
        }

        public InsertBinder Binder
        {
            get
            {
                return this.DataContext as InsertBinder;
            }
            set
            {
                this.DataContext = value;
            }
        }

        private void InsertEditor_ActivityValidating(object sender, ActivityValidateEventArgs args)
        {
            args.IsValid = false;

            if (!Validate(txtSourceImage, !string.IsNullOrEmpty(txtSourceImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorSourceImageEmpty))
                return;

            if (!Validate(txtDestinationImage, !string.IsNullOrEmpty(txtDestinationImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrorDestinationImageEmpty))
                return;

            // Binder is read only after the two image paths pass, and it must already have been
            // set by ActivityChanged.
            InsertBinder activityBinder = Binder;

            // The Image and String branches are independent. A String insert needs both the
            // overlay text and the size filled, while an Image insert needs only the overlay image
            // path.
            if (activityBinder.InsertType == AutoMate.Plugins.OCR.Actions.InsertType.Image)
            {
                if (!Validate(txtOverlayImage, !string.IsNullOrEmpty(txtOverlayImage.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtOverlayImageMissing))
                    return;
            }

            if (activityBinder.InsertType == InsertType.String)
            {
                if (!Validate(txtOverlayString, !string.IsNullOrEmpty(txtOverlayString.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtOverlayStringMissing))
                    return;

                if (!Validate(txtSize, !string.IsNullOrEmpty(txtSize.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtSizeMissing))
                    return;
            }

            // Position decides which offsets apply: any non-Absolute position needs the top and
            // left padding, while Absolute needs the Top and Left coordinates. For example, a
            // String insert with a non-Absolute position checks six fields in all.
            if (activityBinder.OverlayImagePosition != OverlayImagePosition.Absolute)
            {
                if (!Validate(txtTopPad, !string.IsNullOrEmpty(txtTopPad.Text), AutoMate.Resources.Plugins.OCR.R.ErrortxtTopPadMissingTop))
                    return;

                if (!Validate(txtLeftPad, !string.IsNullOrEmpty(txtLeftPad.Text), AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingtxtLeftPad))
                    return;
            }

            if (activityBinder.OverlayImagePosition == OverlayImagePosition.Absolute)
            {
                if (!Validate(txtTop, !string.IsNullOrEmpty(txtTop.Text), AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingTop))
                    return;

                if (!Validate(txtLeft, !string.IsNullOrEmpty(txtLeft.Text), AutoMate.Resources.Plugins.OCR.R.ErrorOCRMissingLeft))
                    return;
            }

            args.IsValid = true;
        }

        private void InsertEditor_ActivityChanging(object sender, ActivityChangingEventArgs args)
        {
            Binder.Save(args.Parameters, this);
        }

        private void InsertEditor_ActivityChanged(object sender, ActivityChangedEventArgs args)
        {
            Binder = args.Binder as InsertBinder;
            this.dataExpander.IsExpanded = true;
        }
    }
}

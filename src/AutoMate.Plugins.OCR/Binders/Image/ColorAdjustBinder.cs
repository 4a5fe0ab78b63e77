/*
 * Holds a colour adjustment step's settings: the ColorAdjustType and ColorModel chosen, and a text
 * value for each of Hue, Sat, Bri, the red, green and blue channels, Bright and Contrast,
 * alongside ImageBinder's file options.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ColorAdjustBinder : ImageBinder
    {
        public ColorAdjustType ColorAdjustType { get => Get<ColorAdjustType>(); set => Set(value); }
        public ColorModel ColorModel { get => Get<ColorModel>(); set => Set(value); }
        public string Hue { get => Get<string>(); set => Set(value); }
        public string Sat { get => Get<string>(); set => Set(value); }
        public string Bri { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// RedHSB, GreenHSB and BlueHSB are separate properties from Red, Green and Blue below, so
        /// each set keeps its own value.
        /// </summary>
        public string RedHSB { get => Get<string>(); set => Set(value); }
        public string GreenHSB { get => Get<string>(); set => Set(value); }
        public string BlueHSB { get => Get<string>(); set => Set(value); }
        public string Red { get => Get<string>(); set => Set(value); }
        public string Green { get => Get<string>(); set => Set(value); }
        public string Blue { get => Get<string>(); set => Set(value); }
        public string Bright { get => Get<string>(); set => Set(value); }
        public string Contrast { get => Get<string>(); set => Set(value); }
    }
}

using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class ColorAdjustBinder : ImageBinder
    {
        public ColorAdjustType ColorAdjustType { get => Get<ColorAdjustType>(); set => Set(value); }
        public ColorModel ColorModel { get => Get<ColorModel>(); set => Set(value); }
        public int Hue { get => Get<int>(); set => Set(value); }
        public int Sat { get => Get<int>(); set => Set(value); }
        public int Bri { get => Get<int>(); set => Set(value); }
        public int RedHSB { get => Get<int>(); set => Set(value); }
        public int GreenHSB { get => Get<int>(); set => Set(value); }
        public int BlueHSB { get => Get<int>(); set => Set(value); }
        public int Red { get => Get<int>(); set => Set(value); }
        public int Green { get => Get<int>(); set => Set(value); }
        public int Blue { get => Get<int>(); set => Set(value); }
        public int Bright { get => Get<int>(); set => Set(value); }
        public int Contrast { get => Get<int>(); set => Set(value); }
    }
}

using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class FilterBinder : ImageBinder
    {
        public FilterType FilterType { get => Get<FilterType>(); set => Set(value); }
        public int Sharp { get => Get<int>(); set => Set(value); }
        public int Smooth { get => Get<int>(); set => Set(value); }
    }
}

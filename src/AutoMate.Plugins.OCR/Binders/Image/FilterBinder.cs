/*
 * Holds a filter step's settings: the FilterType chosen and a separate text value for each kind,
 * Sharp and Smooth, alongside ImageBinder's file options.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class FilterBinder : ImageBinder
    {
        public FilterType FilterType { get => Get<FilterType>(); set => Set(value); }
        public string Sharp { get => Get<string>(); set => Set(value); }
        public string Smooth { get => Get<string>(); set => Set(value); }
    }
}

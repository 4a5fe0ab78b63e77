/*
 * Holds a rotate step's settings: a RotateType, whose Custom member stands beside the fixed
 * angles, and CustomDegree as text.
 */
using AutoMate.Plugins.OCR.Actions;

namespace AutoMate.Plugins.OCR.Binders.Image
{
    public class RotateBinder : ImageBinder
    {
        public RotateType RotateType { get => Get<RotateType>(); set => Set(value); }
        public string CustomDegree { get => Get<string>(); set => Set(value); }
    }
}

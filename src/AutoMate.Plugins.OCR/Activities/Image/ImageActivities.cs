/*
 * Empty activity classes, one per image operation. They have no members or behaviour, so none of
 * the operations' work happens in these types.
 */
namespace AutoMate.Plugins.OCR.Activities.Image
{
    public class CropActivity { }
    public class InsertActivity { }
    public class MergeActivity { }
    public class RotateActivity { }
    public class FlipActivity { }
    public class ResizeActivity { }
    public class CaptureScreenActivity { }
    public class FilterActivity { }
    public class ImageRecognizeActivity { }
    public class ConvertActivity { }
    public class ColorAdjustActivity { }
}

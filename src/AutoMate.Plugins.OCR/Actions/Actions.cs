namespace AutoMate.Plugins.OCR.Actions
{
    /// <summary>The Image action: crop, insert, merge, rotate, flip, resize, capture, filter, recognize, convert, adjust colour.</summary>
    public class ImageAction
    {
    }

    /// <summary>The OCR action: get text, lines or words.</summary>
    public class OCRAction
    {
    }

    public enum ResizeType { Resolution, Percentage, DiskSize }

    public enum InsertType { Image, String }

    public enum OverlayImagePosition { Absolute, TopLeft, TopRight, Center, BottomLeft, BottomRight }

    public enum RotateType { Rotate90, Rotate180, Rotate270, Custom }

    public enum CaptureType { Desktop, SelectedWindow, Region }

    public enum FilterType { Sharp, Smooth }

    public enum ColorAdjustType { Color, RGB, Brightness, Contrast }

    public enum ColorModel { RGB, HSB }

    /// <summary>The format an image is converted to; each name is the file extension.</summary>
    public enum ConvertType { Bmp, Gif, Jpg, Png, Tif }

    public enum FontStyleType { Regular, Bold, Italic }

    /// <summary>Which point of the found image the recognition gives: its top-left corner or its centre.</summary>
    public enum SearchBitmapPosition { TopLeft, Center }
}

namespace AutoMate.Plugins.OCR
{
    /// <summary>The OCR plug-in: its Image and OCR actions.</summary>
    public class OCRPlugin
    {
    }

    public enum OcrEngineType
    {
        Legacy,
        Tesseract
    }

    /// <summary>Tesseract's page segmentation modes, numbered as its --psm option.</summary>
    public enum PageSegmentationMode
    {
        OsdOnly = 0,
        AutoOsd = 1,
        AutoOnly = 2,
        Auto = 3,
        SingleColumn = 4,
        SingleBlockVertText = 5,
        SingleBlock = 6,
        SingleLine = 7,
        SingleWord = 8,
        CircleWord = 9,
        SingleChar = 10,
        SparseText = 11,
        SparseTextOsd = 12,
        RawLine = 13
    }
}

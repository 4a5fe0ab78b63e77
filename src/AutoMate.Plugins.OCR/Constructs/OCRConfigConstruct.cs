using System.Collections.Generic;

namespace AutoMate.Plugins.OCR.Constructs
{
    /// <summary>What a region preview starts from and hands back: region, page, scale, languages and options.</summary>
    public class OCRConfigConstruct
    {
        public int Scale { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public List<string> Languages { get; set; } = new List<string>();
        public int PageNo { get; set; }
        public bool UseICR { get; set; }
        public bool InvertImage { get; set; }
        public bool ExactCopy { get; set; }
        public PageSegmentationMode PageSegMode { get; set; }
    }
}

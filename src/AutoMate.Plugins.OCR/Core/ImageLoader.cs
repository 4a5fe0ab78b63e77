using System;
using System.Windows.Media.Imaging;

namespace AutoMate.Plugins.OCR.Core
{
    /// <summary>Reads an image file's pages through WPF's decoders (each frame of a TIFF is a page).</summary>
    public static class ImageLoader
    {
        public static int GetPageCount(string file)
        {
            // The whole file is decoded on each call. OnLoad reads the file fully, so it isn't
            // held open afterwards.
            return Decode(file).Frames.Count;
        }

        /// <summary>The page (from 1) as a bitmap, with its width and height in pixels.</summary>
        public static (BitmapSource Image, int Width, int Height) GetPageInfo(string file, int page)
        {
            var frames = Decode(file).Frames;
            // The page is clamped to 1..Count, then made 0-based. With 3 frames, page 0 gives
            // frame 0 and page 7 gives frame 2.
            var frame = frames[Math.Min(Math.Max(page, 1), frames.Count) - 1];
            return (frame, frame.PixelWidth, frame.PixelHeight);
        }

        private static BitmapDecoder Decode(string file)
        {
            try
            {
                return BitmapDecoder.Create(new Uri(System.IO.Path.GetFullPath(file)), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            }
            catch (Exception ex)
            {
                // Any path or decoding error becomes an ActivityException that names the file.
                throw new ActivityException($"The image '{file}' can't be read: {ex.Message}");
            }
        }
    }
}

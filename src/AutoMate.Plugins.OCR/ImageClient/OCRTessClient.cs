/*
 * Reads text from one page of an image file by running the tesseract program. GetSinglePageText
 * picks the frame, clips the region to the page, enlarges the cut by the config's scale and saves
 * it as page.png in this client's temporary folder, then RunTesseract returns tesseract's trimmed
 * standard output. The constructor creates that folder and Dispose deletes it, so every read must
 * come before Dispose; each read overwrites the same page.png.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using AutoMate.Plugins.OCR.Constructs;

namespace AutoMate.Plugins.OCR.ImageClient
{
    /// <summary>
    /// Reads text with Tesseract (the tesseract program): the given rectangle of one page of an image, enlarged
    /// by the config's scale, in the config's languages and the page segmentation mode given.
    /// </summary>
    public class OCRTessClient : IDisposable
    {
        private readonly OCRConfigConstruct config;
        private readonly PageSegmentationMode pageSegMode;
        private readonly string workFolder = Path.Combine(Path.GetTempPath(), "AutoMateOCR-" + Guid.NewGuid().ToString("N"));

        public OCRTessClient(OCRConfigConstruct config, string file, PageSegmentationMode pageSegMode)
        {
            this.config = config;
            this.pageSegMode = pageSegMode;
            Directory.CreateDirectory(workFolder);
        }

        /// <summary>The text of the rectangle (an empty one: the whole page) of the page (from 1).</summary>
        public string GetSinglePageText(string file, int page, Rectangle region)
        {
            var pageFile = Path.Combine(workFolder, "page.png");
            using (var image = Image.FromFile(file))
            {
                // The page is clamped to 1..frame count and made zero-based, e.g. page 5 of a
                // 3-page TIFF gives index 2, and page 0 gives index 0.
                image.SelectActiveFrame(FrameDimension.Page, Math.Min(Math.Max(page, 1), image.GetFrameCount(FrameDimension.Page)) - 1);
                // A region of all zeros (Rectangle.IsEmpty) means the whole page; otherwise it is
                // cut to the page, e.g. (900, 0, 300, 100) on a 1000-pixel-wide page becomes (900,
                // 0, 100, 100).
                var area = region.IsEmpty ? new Rectangle(0, 0, image.Width, image.Height) : Rectangle.Intersect(region, new Rectangle(0, 0, image.Width, image.Height));
                // A region wholly off the page intersects to an empty rectangle, which the Bitmap
                // constructor would reject.
                if (area.Width == 0 || area.Height == 0)
                    throw new ActivityException($"The region {region.X}, {region.Y}, {region.Width} x {region.Height} lies outside the page.");
                // A scale of 0 or below counts as 1; with scale 3 a 200 x 50 area becomes a 600 x
                // 150 bitmap.
                var scale = Math.Max(config.Scale, 1);
                using (var cut = new Bitmap(area.Width * scale, area.Height * scale))
                {
                    using (var graphics = Graphics.FromImage(cut))
                    {
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(image, new Rectangle(0, 0, cut.Width, cut.Height), area, GraphicsUnit.Pixel);
                    }
                    cut.Save(pageFile, ImageFormat.Png);
                }
            }
            return RunTesseract(pageFile);
        }

        private string RunTesseract(string pageFile)
        {
            // The output base stdout sends the text to standard output. The languages are joined
            // with a plus sign (eng and deu give eng+deu), and --psm takes the enum's number.
            var start = new ProcessStartInfo("tesseract", $"\"{pageFile}\" stdout -l {string.Join("+", config.Languages)} --psm {(int)pageSegMode}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
                CreateNoWindow = true
            };
            try
            {
                using (var tesseract = Process.Start(start))
                {
                    // Standard error is read asynchronously while standard output is read, so that
                    // a full error pipe cannot block tesseract while this side waits on output.
                    var error = tesseract.StandardError.ReadToEndAsync();
                    var text = tesseract.StandardOutput.ReadToEnd();
                    tesseract.WaitForExit();
                    if (tesseract.ExitCode != 0)
                        throw new ActivityException("Tesseract failed: " + error.Result.Trim());
                    return text.Trim();
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                throw new ActivityException("Tesseract can't be started: " + ex.Message);
            }
        }

        public void Dispose()
        {
            // Deletes the folder recursively, page.png included; a second call finds no folder and
            // throws.
            Directory.Delete(workFolder, true);
        }
    }
}

/*
 * Runs OCRTessClient on images drawn at test time in a temporary folder of its own, which the
 * constructor creates and Dispose deletes around each test. Pages are black words on white, saved
 * as PNG or packed into a hand-built multi-page TIFF, then read through GetSinglePageText with a
 * page number, region and language list. The tests check that only the region's words come back,
 * that the page number picks the TIFF page, and that a missing language or an off-image region
 * surfaces as ActivityException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using AutoMate.Plugins.OCR.Constructs;
using AutoMate.Plugins.OCR.ImageClient;
using Xunit;

namespace AutoMate.Plugins.OCR.Tests
{
    public class OCRTessClientTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "OCRTessClientTests-" + Guid.NewGuid().ToString("N"));

        public OCRTessClientTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // A white page with each word drawn at its point, in large black letters.
        private static Bitmap Page(params (string Word, int X, int Y)[] words)
        {
            var page = new Bitmap(900, 300);
            using (var graphics = Graphics.FromImage(page))
            using (var font = new Font(FontFamily.GenericSansSerif, 40))
            {
                graphics.Clear(Color.White);
                foreach (var (word, x, y) in words)
                    graphics.DrawString(word, font, Brushes.Black, x, y);
            }
            return page;
        }

        // An uncompressed 8-bit grey TIFF with one page per bitmap (System.Drawing on Mono can't write several).
        private static byte[] Tiff(params Bitmap[] pages)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // Little-endian header: II byte order and the magic number 42, followed by the first
            // IFD offset, written as 0 and patched once the first page is in place.
            writer.Write(new byte[] { 0x49, 0x49, 42, 0 });
            writer.Write(0);
            // Where the pointer to the next IFD must go: offset 4 for the header's field, then
            // each previous IFD's closing zero.
            var nextOffset = 4L;
            foreach (var page in pages)
            {
                var pixels = stream.Position;
                for (var y = 0; y < page.Height; y++)
                    for (var x = 0; x < page.Width; x++)
                        writer.Write((byte)(page.GetPixel(x, y).GetBrightness() * 255));
                var ifd = stream.Position;
                // Seek back to patch the pending pointer with this IFD's position, then return to
                // write the IFD there.
                stream.Position = nextOffset;
                writer.Write((int)ifd);
                stream.Position = ifd;
                // Each entry has count 1 and an inline value: width, height, 8 bits, no
                // compression, black-is-zero, strip offset, one sample per pixel, all rows in one
                // strip, and byte count width*height (900*300 = 270000).
                var entries = new List<(short Tag, short Type, int Value)>
                {
                    (256, 4, page.Width), (257, 4, page.Height), (258, 3, 8), (259, 3, 1), (262, 3, 1),
                    (273, 4, (int)pixels), (277, 3, 1), (278, 4, page.Height), (279, 4, page.Width * page.Height)
                };
                writer.Write((short)entries.Count);
                foreach (var (tag, type, value) in entries)
                {
                    writer.Write(tag);
                    writer.Write(type);
                    writer.Write(1);
                    writer.Write(value);
                }
                // This page's next-IFD field stays 0 for the last page, which ends the chain.
                nextOffset = stream.Position;
                writer.Write(0);
            }
            return stream.ToArray();
        }

        private static string Read(string file, int page, Rectangle region, params string[] languages)
        {
            var config = new OCRConfigConstruct { Scale = 1, Languages = languages.ToList() };
            using (var client = new OCRTessClient(config, file, PageSegmentationMode.SingleBlock))
                return client.GetSinglePageText(file, page, region);
        }

        [Fact]
        public void ReadsTheWordsOfTheRegionDrawnAndNotThoseBesideIt()
        {
            var file = Path.Combine(folder, "two-words.png");
            using (var page = Page(("HARBOUR", 20, 100), ("MEADOW", 500, 100)))
                page.Save(file, ImageFormat.Png);

            // The region spans x 0 to 450, taking HARBOUR drawn at 20 but not MEADOW at 500.
            var text = Read(file, 1, new Rectangle(0, 0, 450, 300), "eng");

            Assert.Contains("HARBOUR", text);
            Assert.DoesNotContain("MEADOW", text);
        }

        [Fact]
        public void ReadsTheChosenPageOfATwoPageTiff()
        {
            var file = Path.Combine(folder, "two-pages.tif");
            using (var first = Page(("HARBOUR", 20, 100)))
            using (var second = Page(("MEADOW", 20, 100)))
                File.WriteAllBytes(file, Tiff(first, second));

            var text = Read(file, 2, Rectangle.Empty, "eng");

            Assert.Contains("MEADOW", text);
            Assert.DoesNotContain("HARBOUR", text);
        }

        [Fact]
        public void ALanguageNotInstalledFailsWithTesseractsMessage()
        {
            var file = Path.Combine(folder, "word.png");
            using (var page = Page(("HARBOUR", 20, 100)))
                page.Save(file, ImageFormat.Png);

            var error = Assert.Throws<ActivityException>(() => Read(file, 1, Rectangle.Empty, "fin"));

            Assert.Contains("fin", error.Message);
        }

        [Fact]
        public void ARegionBesideTheImageFailsAsAnActivityError()
        {
            var file = Path.Combine(folder, "word.png");
            using (var page = Page(("HARBOUR", 20, 100)))
                page.Save(file, ImageFormat.Png);

            // The region starts at x 1000, past the right edge of the 900-pixel-wide page.
            Assert.Throws<ActivityException>(() => Read(file, 1, new Rectangle(1000, 0, 100, 100), "eng"));
        }
    }
}

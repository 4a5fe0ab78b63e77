// Stands in for Nicomsoft's NSOCR engine (NSOCR_NameSpace.CrOCR), which can't be had here.
// Only the calls the legacy region preview (PickRegion) makes, written from how it calls them: images load
// with System.Drawing (each page of a TIFF), PDFs through Ghostscript's gs (0x70000011 where it is missing),
// and text is read by the tesseract program. Options are "Path=value" (Languages/<English name>,
// ImgAlizer/Inversion); errors are codes above 0x70000000.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace NSOCR_NameSpace
{
    public static class CrOCR
    {
        private const int ErrHandle = 0x70000001, ErrNoFile = 0x70000002, ErrNoImage = 0x70000003, ErrPage = 0x70000004,
            ErrNoGhostscript = 0x70000011, ErrRead = 0x70000012, ErrTesseract = 0x70000013;

        private class Img
        {
            public int Ocr, Page;
            public List<Bitmap> Pages = new List<Bitmap>();
            public List<int> Blocks = new List<int>();
            public string Text = "", Work;
        }

        private class Blk { public int Type; public Rectangle Area; }

        private static int last;
        private static readonly Dictionary<int, Dictionary<string, string>> cfgs = new Dictionary<int, Dictionary<string, string>>();
        private static readonly Dictionary<int, int> ocrs = new Dictionary<int, int>(); // OCR object -> its config
        private static readonly Dictionary<int, Img> imgs = new Dictionary<int, Img>();
        private static readonly Dictionary<int, Blk> blks = new Dictionary<int, Blk>();

        /// <summary>
        /// This stub does nothing here and always returns 0, whereas in the real engine this call
        /// is what starts the engine.
        /// </summary>
        public static int Engine_Initialize() => 0;

        public static int Engine_Uninitialize()
        {
            foreach (var img in imgs.Keys.ToList())
                Img_Destroy(img);
            ocrs.Clear();
            cfgs.Clear();
            return 0;
        }

        public static int Cfg_Create(ref int cfg)
        {
            cfgs[cfg = ++last] = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            return 0;
        }

        public static int Cfg_Destroy(int cfg) => cfgs.Remove(cfg) ? 0 : ErrHandle;

        public static int Cfg_LoadOptions(int cfg, string file)
        {
            if (!cfgs.ContainsKey(cfg))
                return ErrHandle;
            if (!File.Exists(file))
                return ErrNoFile;
            foreach (var line in File.ReadAllLines(file).Where(l => l.Contains("=")))
                Cfg_SetOption(cfg, 0, line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim());
            return 0;
        }

        public static int Cfg_SetOption(int cfg, int blockType, string path, string value)
        {
            if (!cfgs.TryGetValue(cfg, out var options))
                return ErrHandle;
            options[path] = value;
            return 0;
        }

        public static int Ocr_Create(int cfg, ref int ocr)
        {
            if (!cfgs.ContainsKey(cfg))
                return ErrHandle;
            ocrs[ocr = ++last] = cfg;
            return 0;
        }

        public static int Ocr_Destroy(int ocr) => ocrs.Remove(ocr) ? 0 : ErrHandle;

        public static int Img_Create(int ocr, ref int img)
        {
            if (!ocrs.ContainsKey(ocr))
                return ErrHandle;
            imgs[img = ++last] = new Img { Ocr = ocr };
            return 0;
        }

        public static int Img_Destroy(int img)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            Clear(image);
            imgs.Remove(img);
            return 0;
        }

        public static int Img_LoadFile(int img, string file)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            Clear(image);
            try
            {
                if (IsPdf(file))
                {
                    image.Work = Path.Combine(Path.GetTempPath(), "NSOCR-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(image.Work);
                    if (Run("gs", $"-q -dNOPAUSE -dBATCH -dSAFER -sDEVICE=png16m -r150 \"-sOutputFile={Path.Combine(image.Work, "page-%04d.png")}\" \"{file}\"", out _) < 0)
                        return ErrNoGhostscript;
                    foreach (var page in Directory.GetFiles(image.Work, "page-*.png").OrderBy(p => p, StringComparer.Ordinal))
                        AddPages(image, page);
                }
                else
                    AddPages(image, file);
            }
            catch (Exception)
            {
                Clear(image);
                return ErrRead;
            }
            if (image.Pages.Count == 0)
                return ErrRead;
            if (Option(image, "ImgAlizer/Inversion") == "1")
                image.Pages.ForEach(Invert);
            return 0;
        }

        public static int Img_OCR(int img, int firstStep, int lastStep, int flags)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            if (image.Pages.Count == 0)
                return ErrNoImage;
            if (lastStep < 128)
                return 0;
            var page = image.Pages[image.Page];
            var bounds = new Rectangle(Point.Empty, page.Size);
            var areas = image.Blocks.Count == 0 ? new List<Rectangle> { bounds } : image.Blocks.Select(b => Rectangle.Intersect(blks[b].Area, bounds)).ToList();
            var texts = new List<string>();
            image.Text = "";
            Directory.CreateDirectory(image.Work = image.Work ?? Path.Combine(Path.GetTempPath(), "NSOCR-" + Guid.NewGuid().ToString("N")));
            var crop = Path.Combine(image.Work, "block.png");
            foreach (var area in areas.Where(a => a.Width > 0 && a.Height > 0))
            {
                using (var cut = page.Clone(area, PixelFormat.Format24bppRgb))
                    cut.Save(crop, ImageFormat.Png);
                if (Run("tesseract", $"\"{crop}\" stdout -l {Languages(image)}", out var text) != 0)
                    return ErrTesseract;
                texts.Add(text.Replace("\f", "").TrimEnd());
            }
            image.Text = string.Join(Environment.NewLine, texts);
            return 0;
        }

        public static int Img_GetPageCount(int img) => imgs.TryGetValue(img, out var image) ? image.Pages.Count : 0;

        public static int Img_SetPage(int img, int page)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            if (page < 0 || page >= image.Pages.Count)
                return ErrPage;
            image.Page = page;
            image.Text = "";
            return 0;
        }

        public static int Img_GetSize(int img, out int width, out int height)
        {
            width = height = 0;
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            if (image.Pages.Count > 0)
            {
                width = image.Pages[image.Page].Width;
                height = image.Pages[image.Page].Height;
            }
            return 0;
        }

        /// <summary>Flags 256: the bit count; no buffer: the size of the data; else copies the page as 24-bit BGR rows, top-down.</summary>
        public static int Img_GetBmpData(int img, IntPtr bits, ref int width, ref int height, int flags)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            if (image.Pages.Count == 0)
                return ErrNoImage;
            var page = image.Pages[image.Page];
            width = page.Width;
            height = page.Height;
            var stride = (width * 3 + 3) / 4 * 4;
            if ((flags & 256) != 0)
                return 24;
            if (bits == IntPtr.Zero)
                return stride * height;
            var data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                var row = new byte[stride];
                for (var y = 0; y < height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, stride);
                    Marshal.Copy(row, 0, bits + y * stride, stride);
                }
            }
            finally
            {
                page.UnlockBits(data);
            }
            return 0;
        }

        public static int Img_DeleteAllBlocks(int img)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            DeleteBlocks(image);
            return 0;
        }

        public static int Img_AddBlock(int img, int x, int y, int width, int height, ref int blk)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            blks[blk = ++last] = new Blk { Area = new Rectangle(x, y, width, height) };
            image.Blocks.Add(blk);
            return 0;
        }

        /// <summary>Kept only: tesseract reads handwriting (type 2, ICR) no differently.</summary>
        public static int Blk_SetType(int blk, int type)
        {
            if (!blks.TryGetValue(blk, out var block))
                return ErrHandle;
            block.Type = type;
            return 0;
        }

        /// <summary>The length of the text; fills text with at most maxLen - 1 characters. Flags 1: lines as tesseract laid them out.</summary>
        public static int Img_GetImgText(int img, StringBuilder text, int maxLen, int flags)
        {
            if (!imgs.TryGetValue(img, out var image))
                return ErrHandle;
            var result = (flags & 1) != 0 ? image.Text : string.Join(Environment.NewLine, image.Text.Split('\n')
                .Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0));
            if (text != null)
            {
                text.Clear();
                text.Append(result, 0, Math.Max(0, Math.Min(result.Length, maxLen - 1)));
            }
            return result.Length;
        }

        private static string Option(Img image, string path)
        {
            return ocrs.TryGetValue(image.Ocr, out var cfg) && cfgs.TryGetValue(cfg, out var options) && options.TryGetValue(path, out var value) ? value : null;
        }

        /// <summary>The languages switched on, as Tesseract's codes (eng+deu); English where none is.</summary>
        private static string Languages(Img image)
        {
            var cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            var codes = ocrs.TryGetValue(image.Ocr, out var cfg) && cfgs.TryGetValue(cfg, out var options)
                ? options.Where(o => o.Key.StartsWith("Languages/", StringComparison.OrdinalIgnoreCase) && o.Value == "1")
                    .Select(o => cultures.FirstOrDefault(c => string.Equals(c.EnglishName, o.Key.Substring(10), StringComparison.OrdinalIgnoreCase))?.ThreeLetterISOLanguageName)
                    .Where(c => c != null).Distinct().ToList()
                : new List<string>();
            return codes.Count == 0 ? "eng" : string.Join("+", codes);
        }

        private static bool IsPdf(string file)
        {
            var head = new byte[4];
            using (var stream = File.OpenRead(file))
                return stream.Read(head, 0, 4) == 4 && Encoding.ASCII.GetString(head) == "%PDF";
        }

        /// <summary>Every page of the image file, as 24-bit bitmaps on white.</summary>
        private static void AddPages(Img image, string file)
        {
            using (var source = Image.FromFile(file))
            {
                var count = source.FrameDimensionsList.Contains(FrameDimension.Page.Guid) ? source.GetFrameCount(FrameDimension.Page) : 1;
                for (var i = 0; i < count; i++)
                {
                    if (count > 1)
                        source.SelectActiveFrame(FrameDimension.Page, i);
                    var page = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
                    using (var graphics = Graphics.FromImage(page))
                    {
                        graphics.Clear(Color.White);
                        graphics.DrawImage(source, new Rectangle(0, 0, page.Width, page.Height));
                    }
                    image.Pages.Add(page);
                }
            }
        }

        private static void Invert(Bitmap page)
        {
            var data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            var bytes = new byte[data.Stride * page.Height];
            Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
            for (var i = 0; i < bytes.Length; i++)
                bytes[i] = (byte)~bytes[i];
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            page.UnlockBits(data);
        }

        /// <summary>The program's exit code (-1 where it can't be started) and its output.</summary>
        private static int Run(string program, string arguments, out string output)
        {
            output = "";
            var start = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true, RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            try
            {
                using (var process = Process.Start(start))
                {
                    process.StandardError.ReadToEndAsync();
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Win32Exception)
            {
                return -1;
            }
        }

        private static void DeleteBlocks(Img image)
        {
            image.Blocks.ForEach(b => blks.Remove(b));
            image.Blocks.Clear();
        }

        /// <summary>Drops the image's pages, blocks, text and temp files.</summary>
        private static void Clear(Img image)
        {
            image.Pages.ForEach(p => p.Dispose());
            image.Pages.Clear();
            image.Page = 0;
            image.Text = "";
            DeleteBlocks(image);
            if (image.Work != null && Directory.Exists(image.Work))
                Directory.Delete(image.Work, true);
            image.Work = null;
        }
    }
}

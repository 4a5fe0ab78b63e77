// Stands in for Nicomsoft's NSOCR engine (NSOCR_NameSpace.CrOCR), which can't be had here.
using System;
using System.Text;

namespace NSOCR_NameSpace
{
    public static class CrOCR
    {
        public static int Engine_Initialize() => throw new NotImplementedException();
        public static int Engine_Uninitialize() => throw new NotImplementedException();
        public static int Cfg_Create(ref int cfg) => throw new NotImplementedException();
        public static int Cfg_Destroy(int cfg) => throw new NotImplementedException();
        public static int Cfg_LoadOptions(int cfg, string file) => throw new NotImplementedException();
        public static int Cfg_SetOption(int cfg, int blockType, string path, string value) => throw new NotImplementedException();
        public static int Ocr_Create(int cfg, ref int ocr) => throw new NotImplementedException();
        public static int Ocr_Destroy(int ocr) => throw new NotImplementedException();
        public static int Img_Create(int ocr, ref int img) => throw new NotImplementedException();
        public static int Img_Destroy(int img) => throw new NotImplementedException();
        public static int Img_LoadFile(int img, string file) => throw new NotImplementedException();
        public static int Img_OCR(int img, int firstStep, int lastStep, int flags) => throw new NotImplementedException();
        public static int Img_GetPageCount(int img) => throw new NotImplementedException();
        public static int Img_SetPage(int img, int page) => throw new NotImplementedException();
        public static int Img_GetSize(int img, out int width, out int height) => throw new NotImplementedException();
        public static int Img_GetBmpData(int img, IntPtr bits, ref int width, ref int height, int flags) => throw new NotImplementedException();
        public static int Img_DeleteAllBlocks(int img) => throw new NotImplementedException();
        public static int Img_AddBlock(int img, int x, int y, int width, int height, ref int blk) => throw new NotImplementedException();
        public static int Blk_SetType(int blk, int type) => throw new NotImplementedException();
        public static int Img_GetImgText(int img, StringBuilder text, int maxLen, int flags) => throw new NotImplementedException();
    }
}

/*
 * Reads a money amount from a screen rectangle through one shared OcrService and hands it back to
 * native-style callers as a zero-terminated ANSI string in a caller-supplied buffer.
 * DoScreenOcrNew creates the service on first use, and ReleaseOcrNew drops it so that the next
 * call builds a new one.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using GlobalParams;
using OCR340Library;

namespace RecognizeMoney
{
    /// <summary>
    /// 屏幕OCR：截取屏幕矩形并识别金额(由 OCR340Library.OcrService 完成，图片处理方式和金额颜色取自设置)
    /// </summary>
    public static class OCRAPI
    {
        private static OcrService ocrService;

        /// <summary>
        /// 识别屏幕矩形(x,y,w,h)中的金额，成功返回 1，结果以 ANSI 字符串(以 0 结尾)写入 result
        /// </summary>
        /// <param name="_param">调用方传 null，不用</param>
        /// <param name="_flag">调用方传 false，不用</param>
        public static int DoScreenOcrNew(int x, int y, int w, int h, IntPtr result, int resultSize, object _param, bool _flag)
        {
            // The service is created lazily and kept in a static field, so every call made before
            // ReleaseOcrNew reuses the same instance.
            if (ocrService == null)
                ocrService = new OcrService();
            decimal money = ocrService.Read(x, y, w, h, GlobalStatic.ImageOCRDisturb, GlobalStatic.IsSavePicture, GlobalStatic.ColorMoney_OCR);
            if (money == decimal.MinValue)
                return 0;
            // The terminator is part of the byte count, so resultSize must include room for it.
            // For example, 12.50 becomes "12.50\0", which is 6 bytes, so a 5-byte buffer returns 0
            // and nothing is written.
            byte[] text = Encoding.Default.GetBytes(money.ToString() + "\0");
            if (text.Length > resultSize)
                return 0;
            Marshal.Copy(text, 0, result, text.Length);
            return 1;
        }

        /// <summary>
        /// 释放OCR
        /// </summary>
        public static void ReleaseOcrNew()
        {
            // Only the reference is cleared. The next DoScreenOcrNew call creates a fresh
            // OcrService.
            ocrService = null;
        }
    }
}

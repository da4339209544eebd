/*
 * Builds ESC/POS byte sequences for a QR code and a CODE128 barcode, scaling millimetre sizes at 8
 * dots per millimetre. The QR code is produced with QRCoder at error-correction level M and
 * rasterised into a GS v 0 bit image. The barcode is sent as printer-side GS k data, preceded by
 * commands that set height, module width and text position. Each method returns a complete command
 * block ready to be written to a printer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using QRCoder;

namespace CommonHelper
{
    /// <summary>
    /// 条码打印指令(ESC/POS，按 8 点/毫米计算)
    /// </summary>
    public static class BarCodes
    {
        /// <summary>
        /// 二维码：GS v 0 光栅位图
        /// </summary>
        /// <param name="text">二维码内容</param>
        /// <param name="size">边长(毫米)</param>
        /// <returns></returns>
        public static byte[] GetQrCode(string text, int size)
        {
            List<System.Collections.BitArray> matrix;
            using (QRCodeGenerator generator = new QRCodeGenerator())
            {
                matrix = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.M).ModuleMatrix;
            }
            int count = matrix.Count;
            // Each module is drawn as a block of scale by scale dots. For example, size 30 gives
            // 240 dots; a 29-module matrix then gives scale 8. Scale never drops below 1, so a
            // small size can produce an image larger than requested.
            int scale = Math.Max(1, size * 8 / count);
            int dots = count * scale;
            // Raster rows are packed 8 dots per byte and rounded up. With the example above, 232
            // dots need 29 bytes per row.
            int width = (dots + 7) / 8;

            // The GS v 0 header uses mode 0, then the width in bytes and the height in dots, each
            // as low byte followed by high byte.
            List<byte> list = new List<byte> { 0x1D, 0x76, 0x30, 0x00, (byte)(width % 256), (byte)(width / 256), (byte)(dots % 256), (byte)(dots / 256) };
            for (int y = 0; y < dots; y++)
            {
                byte[] row = new byte[width];
                for (int x = 0; x < dots; x++)
                {
                    if (matrix[y / scale][x / scale])
                    {
                        // The most significant bit is the leftmost dot of each byte, so dot x sets
                        // bit 7 - x % 8 of byte x / 8.
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                list.AddRange(row);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 一维码：GS k CODE128(B 字符集)
        /// </summary>
        /// <param name="text">条码内容</param>
        /// <param name="width">宽度(毫米)</param>
        /// <param name="height">高度(毫米)</param>
        /// <returns></returns>
        public static byte[] GetBarCode(string text, int width, int height)
        {
            // The "{B" prefix selects code set B in GS k format 73. A literal "{" in the text must
            // be doubled so the printer does not read it as a code-set switch.
            byte[] data = Encoding.ASCII.GetBytes("{B" + text.Replace("{", "{{"));
            // This estimates the symbol width in modules: 11 per data byte plus 13 for the stop
            // pattern. For example, "12345" becomes 7 bytes, which gives 90 modules.
            int modules = 11 * data.Length + 13;
            // Module width in dots is clamped to 2..6. For example, width 40 gives 320 / 90 = 3
            // dots.
            int module = Math.Min(6, Math.Max(2, width * 8 / modules));

            List<byte> list = new List<byte>
            {
                0x1D, 0x68, (byte)Math.Min(255, height * 8),
                0x1D, 0x77, (byte)module,
                0x1D, 0x48, 0x02,
                0x1D, 0x6B, 0x49, (byte)data.Length
            };
            list.AddRange(data);
            return list.ToArray();
        }
    }
}

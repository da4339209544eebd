using System;
using System.Collections.Generic;
using System.Drawing;
using CCWin.Win32;

namespace CCWin
{
    /// <summary>
    /// GDI 位图句柄的取得与释放。
    /// </summary>
    public static class CommonHelperMelmeza
    {
        /// <summary>
        /// 取得位图的 GDI 句柄,并记入 bitmaps 以便最后释放。
        /// </summary>
        public static IntPtr GetBitMapInptr(Bitmap bmp, Color background, List<IntPtr> bitmaps)
        {
            IntPtr hBitmap = bmp.GetHbitmap(background);
            bitmaps.Add(hBitmap);
            return hBitmap;
        }

        /// <summary>
        /// 释放记下的全部 GDI 句柄。
        /// </summary>
        public static void DisposeObject(List<IntPtr> bitmaps)
        {
            foreach (IntPtr hBitmap in bitmaps)
            {
                NativeMethods.DeleteObject(hBitmap);
            }
            bitmaps.Clear();
        }
    }
}

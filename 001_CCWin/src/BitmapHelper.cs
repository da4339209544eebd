/*
 * Computes a bitmap's average color by locking its pixels as 32-bit ARGB and summing each channel
 * in one unsafe pointer pass. The per-channel means become an opaque color, and any exception
 * while locking or reading returns a fixed gray instead.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace CCWin
{
    public static class BitmapHelper
    {
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
		public static unsafe Color GetImageAverageColor(Bitmap bitmap) {

            if (bitmap == null) {
                throw new ArgumentNullException("bitmap");
            }

            //获取图片的宽和高
            int width = bitmap.Width;
            int height = bitmap.Height;

            Rectangle rect = new Rectangle(0, 0, width, height);
            try {
                //对图片图像进行锁定
                BitmapData data = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                //获取锁定图像的地址
                byte* bBits = (byte*)data.Scan0.ToPointer();
                // Padding bytes at each row's end that the inner loop skips; for example, a width
                // of 10 uses 40 bytes, so a stride of 44 gives an offset of 4.
                int offset = data.Stride - data.Width * 4;
                // Sums are long because 255 times more than about 8.4 million pixels would
                // overflow an int.
                long sumRed = 0;//Red像素值总数
                long sumGreen = 0;//Green像素值总数
                long sumBlue = 0;//Blue像素值总数
                long sumAlpha = 0;//Alpha像素值总数
                int count = width * height;//像素点总数

                for (int row = 0; row < height; row++) {
                    for (int column = 0; column < width; column++) {
                        //Blue->Green->Red->Alpha
                        sumBlue += bBits[0];
                        bBits += 1;
                        sumGreen += bBits[0];
                        bBits += 1;
                        sumRed += bBits[0];
                        bBits += 1;
                        sumAlpha += bBits[0];
                        bBits += 1;
                    }
                    bBits += offset;//指向下一行
                }

                bitmap.UnlockBits(data);
                //获取相应色彩通道的平均值
                int avgRed = (int)(sumRed / count);
                int avgGreen = (int)(sumGreen / count);
                int avgBlue = (int)(sumBlue / count);
                int avgAlpha = (int)(sumAlpha / count);

                // Alpha is always set to 255, whatever the pixels held.
                return Color.FromArgb(255, avgRed, avgGreen, avgBlue);
            }
            catch {
                return Color.FromArgb(127, 127, 127);
            }
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CCWin
{
    public static class ImageDrawRect
    {
        /// <summary>
        /// 按九宫格把横向排列的第 index 帧(共 count 帧,从 1 起)画到 destRect。
        /// </summary>
        /// <param name="margins">九宫格四边的宽度,用 Left/Top/Right/Bottom 表示。</param>
        public static void DrawRect(Graphics g, Bitmap img, Rectangle destRect, Rectangle margins, int index, int count)
        {
            if (img == null || count < 1)
                return;
            int frameWidth = img.Width / count;
            int x = frameWidth * (index - 1);
            int l = margins.Left, t = margins.Top, r = margins.Right, b = margins.Bottom;
            int[] srcX = { x, x + l, x + frameWidth - r, x + frameWidth };
            int[] srcY = { 0, t, img.Height - b, img.Height };
            int[] dstX = { destRect.X, destRect.X + l, destRect.Right - r, destRect.Right };
            int[] dstY = { destRect.Y, destRect.Y + t, destRect.Bottom - b, destRect.Bottom };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetWrapMode(WrapMode.TileFlipXY);
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        Rectangle dst = Rectangle.FromLTRB(dstX[i], dstY[j], dstX[i + 1], dstY[j + 1]);
                        int srcWidth = srcX[i + 1] - srcX[i];
                        int srcHeight = srcY[j + 1] - srcY[j];
                        if (dst.Width <= 0 || dst.Height <= 0 || srcWidth <= 0 || srcHeight <= 0)
                            continue;
                        g.DrawImage(img, dst, srcX[i], srcY[j], srcWidth, srcHeight, GraphicsUnit.Pixel, attributes);
                    }
                }
            }
        }
    }
}

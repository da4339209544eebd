using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    public static class SkinTools
    {
        /// <summary>
        /// 判断颜色偏暗还是偏亮。
        /// </summary>
        /// <returns>偏暗为 true,偏亮为 false。</returns>
        public static bool ColorSlantsDarkOrBright(Color c)
        {
            return c.R * 299 + c.G * 587 + c.B * 114 < 128000;
        }

        /// <summary>
        /// 取得一段带发光边框的文字图片。
        /// </summary>
        public static Image ImageLightEffect(string str, Font font, Color foreColor, Color borderColor, int border)
        {
            Size size = TextRenderer.MeasureText(str, font);
            return ImageLightEffect(str, font, foreColor, borderColor, border, new Rectangle(Point.Empty, size), false);
        }

        /// <summary>
        /// 取得一段带发光边框的文字图片。
        /// </summary>
        /// <param name="rc">文字所在的矩形。</param>
        /// <param name="wrap">文字是否在矩形内换行。</param>
        public static Image ImageLightEffect(string str, Font font, Color foreColor, Color borderColor, int border, Rectangle rc, bool wrap)
        {
            Bitmap bitmap = new Bitmap(rc.Width + border + 1, rc.Height + border + 1);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (GraphicsPath path = new GraphicsPath())
            using (StringFormat sf = new StringFormat(wrap ? 0 : StringFormatFlags.NoWrap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                RectangleF textRect = new RectangleF(border / 2f, border / 2f, rc.Width, rc.Height);
                path.AddString(str, font.FontFamily, (int)font.Style, g.DpiY * font.SizeInPoints / 72f, textRect, sf);
                if (border > 0)
                {
                    using (Pen pen = new Pen(borderColor, border))
                    {
                        pen.LineJoin = LineJoin.Round;
                        g.DrawPath(pen, path);
                    }
                }
                using (SolidBrush brush = new SolidBrush(foreColor))
                {
                    g.FillPath(brush, path);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// 按图片中 Alpha 值不小于 alpha 的像素为控件建立区域。
        /// </summary>
        public static void CreateControlRegion(Control control, Bitmap bitmap, int alpha)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    int start = -1;
                    for (int x = 0; x <= bitmap.Width; x++)
                    {
                        bool solid = x < bitmap.Width && bitmap.GetPixel(x, y).A >= alpha;
                        if (solid && start < 0)
                        {
                            start = x;
                        }
                        else if (!solid && start >= 0)
                        {
                            path.AddRectangle(new Rectangle(start, y, x - start, 1));
                            start = -1;
                        }
                    }
                }
                control.Region = new Region(path);
            }
        }
    }
}

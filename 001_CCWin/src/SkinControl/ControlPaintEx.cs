/*
 * Static GDI+ helpers for skinned controls: a white elliptical gloss, a background image placed
 * according to ImageLayout, and a check mark. Each method draws straight onto the caller's
 * Graphics and disposes the paths, brushes and pens it creates.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public static class ControlPaintEx
    {
        /// <summary>
        /// 绘制白色的椭圆玻璃高光。
        /// </summary>
        public static void DrawGlass(Graphics g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(glassRect);
                using (PathGradientBrush brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.FromArgb(alphaCenter, Color.White);
                    brush.SurroundColors = new Color[] { Color.FromArgb(alphaSurround, Color.White) };
                    // The gradient runs from alphaCenter at the ellipse's centre to alphaSurround
                    // at its edge; for example, 200 and 0 give a highlight that fades to nothing.
                    brush.CenterPoint = new PointF(glassRect.X + glassRect.Width / 2, glassRect.Y + glassRect.Height / 2);
                    g.FillPath(brush, path);
                }
            }
        }

        /// <summary>
        /// 按 ImageLayout 在 bounds 内绘制背景图片,只画 clipRect 部分。
        /// </summary>
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            {
                // The back color is painted over the whole clip rectangle first, so any area the
                // image leaves uncovered is filled; when the image is null, this fill is the only
                // output.
                g.FillRectangle(brush, clipRect);
            }
            if (backgroundImage == null)
                return;
            // The caller's clip is saved here and restored at the end, so the intersection with
            // clipRect does not affect later drawing.
            Region oldClip = g.Clip;
            g.SetClip(clipRect, CombineMode.Intersect);
            Rectangle imageRect = new Rectangle(bounds.Location, backgroundImage.Size);
            switch (backgroundImageLayout)
            {
                case ImageLayout.Tile:
                    using (TextureBrush textureBrush = new TextureBrush(backgroundImage, WrapMode.Tile))
                    {
                        textureBrush.TranslateTransform(bounds.X, bounds.Y);
                        g.FillRectangle(textureBrush, bounds);
                    }
                    break;
                case ImageLayout.Center:
                    // The offset is half the size difference. When the image is larger than bounds
                    // the offset is negative, so the image is cropped equally on both sides.
                    imageRect.Offset((bounds.Width - imageRect.Width) / 2, (bounds.Height - imageRect.Height) / 2);
                    g.DrawImage(backgroundImage, imageRect);
                    break;
                case ImageLayout.Stretch:
                    g.DrawImage(backgroundImage, bounds);
                    break;
                case ImageLayout.Zoom:
                    // The smaller ratio keeps the whole image inside bounds with its aspect; e.g.
                    // bounds 200x100 and image 400x100 give scale 0.5, size 200x50, then offset
                    // (0, 25).
                    float scale = System.Math.Min((float)bounds.Width / imageRect.Width, (float)bounds.Height / imageRect.Height);
                    imageRect.Size = new Size((int)(imageRect.Width * scale), (int)(imageRect.Height * scale));
                    imageRect.Offset((bounds.Width - imageRect.Width) / 2, (bounds.Height - imageRect.Height) / 2);
                    g.DrawImage(backgroundImage, imageRect);
                    break;
                default:
                    g.DrawImage(backgroundImage, imageRect);
                    break;
            }
            g.Clip = oldClip;
        }

        /// <summary>
        /// 在矩形中间绘制一个勾选标记。
        /// </summary>
        public static void DrawCheckedFlag(Graphics g, Rectangle rect, Color color)
        {
            // For an 18x18 rect at the origin, the points are (4, 7.2), (7.2, 12) and (13.5, 4): a
            // short stroke down, then a long one up.
            PointF[] points = new PointF[]
            {
                new PointF(rect.X + rect.Width / 4.5f, rect.Y + rect.Height / 2.5f),
                new PointF(rect.X + rect.Width / 2.5f, rect.Bottom - rect.Height / 3f),
                new PointF(rect.Right - rect.Width / 4f, rect.Y + rect.Height / 4.5f)
            };
            using (Pen pen = new Pen(color, 2F))
            {
                g.DrawLines(pen, points);
            }
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 绘制基本色块(背景、边框)。
    /// </summary>
    public static class BasicBlockPainter
    {
        public static void RenderLinearGradientBackground(Graphics g, Rectangle rect, Color color1, Color color2, float angle, int radius, RoundStyle style)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, color1, color2, angle))
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, radius, style, false))
            {
                g.FillPath(brush, path);
            }
        }

        public static void RenderFlatBackground(Graphics g, Rectangle rect, Color backColor, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (SolidBrush brush = new SolidBrush(backColor))
            using (GraphicsPath path = CreateBlockPath(rect, borderType, radius, style, false))
            {
                g.FillPath(brush, path);
            }
        }

        public static void RenderBorder(Graphics g, Rectangle rect, Color borderColor, ButtonBorderType borderType, int radius, RoundStyle style)
        {
            using (Pen pen = new Pen(borderColor))
            using (GraphicsPath path = CreateBlockPath(rect, borderType, radius, style, true))
            {
                g.DrawPath(pen, path);
            }
        }

        private static GraphicsPath CreateBlockPath(Rectangle rect, ButtonBorderType borderType, int radius, RoundStyle style, bool correction)
        {
            if (borderType == ButtonBorderType.Rectangle)
                return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
            GraphicsPath path = new GraphicsPath();
            if (correction)
                rect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            path.AddEllipse(rect);
            return path;
        }
    }
}

using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// 建立带有圆角样式的路径。
        /// </summary>
        /// <param name="rect">用来建立路径的矩形。</param>
        /// <param name="radius">圆角的大小。</param>
        /// <param name="style">圆角的样式。</param>
        /// <param name="correction">是否把矩形长宽减 1,以便画出边框。</param>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            GraphicsPath path = new GraphicsPath();
            int radiusCorrection = correction ? 1 : 0;
            int right = rect.Right - radiusCorrection;
            int bottom = rect.Bottom - radiusCorrection;
            int diameter = radius * 2;
            if (diameter > rect.Width) diameter = rect.Width;
            if (diameter > rect.Height) diameter = rect.Height;
            if (diameter < 1 || style == RoundStyle.None)
            {
                path.AddRectangle(Rectangle.FromLTRB(rect.X, rect.Y, right, bottom));
                return path;
            }
            bool topLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Top;
            bool topRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Top;
            bool bottomRight = style == RoundStyle.All || style == RoundStyle.Right || style == RoundStyle.Bottom;
            bool bottomLeft = style == RoundStyle.All || style == RoundStyle.Left || style == RoundStyle.Bottom;

            if (topLeft)
                path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            else
                path.AddLine(rect.X, rect.Y, rect.X, rect.Y);
            if (topRight)
                path.AddArc(right - diameter, rect.Y, diameter, diameter, 270, 90);
            else
                path.AddLine(right, rect.Y, right, rect.Y);
            if (bottomRight)
                path.AddArc(right - diameter, bottom - diameter, diameter, diameter, 0, 90);
            else
                path.AddLine(right, bottom, right, bottom);
            if (bottomLeft)
                path.AddArc(rect.X, bottom - diameter, diameter, diameter, 90, 90);
            else
                path.AddLine(rect.X, bottom, rect.X, bottom);
            path.CloseFigure();
            return path;
        }
    }
}

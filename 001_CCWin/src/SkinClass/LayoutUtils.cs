using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinClass
{
    public static class LayoutUtils
    {
        /// <summary>
        /// 按内边距缩小矩形。
        /// </summary>
        public static Rectangle DeflateRect(Rectangle rect, Padding padding)
        {
            rect.X += padding.Left;
            rect.Y += padding.Top;
            rect.Width -= padding.Horizontal;
            rect.Height -= padding.Vertical;
            return rect;
        }

        /// <summary>
        /// 在 withinBounds 内把矩形左右翻转(从右到左布局)。
        /// </summary>
        public static Rectangle RTLTranslate(Rectangle bounds, Rectangle withinBounds)
        {
            bounds.X = withinBounds.Width - bounds.Right;
            return bounds;
        }
    }
}

/*
 * Carries the chosen Color of a color-change event; it is set once in the constructor and is
 * read-only afterwards.
 */
using System;
using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 颜色改变事件的参数
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        private Color color;

        public ColorChangedEventArgs(Color color)
        {
            this.color = color;
        }

        public Color Color
        {
            get { return color; }
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CCWin.SkinClass
{
    /// <summary>
    /// 在使用期间把 Graphics 的插值模式设为高质量,释放时还原。
    /// </summary>
    public class InterpolationModeGraphics : IDisposable
    {
        private InterpolationMode _oldMode;
        private Graphics _graphics;

        public InterpolationModeGraphics(Graphics graphics)
            : this(graphics, InterpolationMode.HighQualityBicubic)
        {
        }

        public InterpolationModeGraphics(Graphics graphics, InterpolationMode newMode)
        {
            _graphics = graphics;
            _oldMode = graphics.InterpolationMode;
            graphics.InterpolationMode = newMode;
        }

        public void Dispose()
        {
            _graphics.InterpolationMode = _oldMode;
        }
    }
}

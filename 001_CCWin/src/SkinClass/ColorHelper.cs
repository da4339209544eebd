using System.Drawing;

namespace CCWin.SkinClass
{
    public static class ColorHelper
    {
        /// <summary>
        /// 按百分比把颜色调亮(Alpha 不变)。
        /// </summary>
        public static Color GetLighterColor(Color color, int percent)
        {
            return Color.FromArgb(color.A,
                color.R + (255 - color.R) * percent / 100,
                color.G + (255 - color.G) * percent / 100,
                color.B + (255 - color.B) * percent / 100);
        }

        /// <summary>
        /// 按百分比把颜色调暗(Alpha 不变)。
        /// </summary>
        public static Color GetDarkerColor(Color color, int percent)
        {
            return Color.FromArgb(color.A,
                color.R - color.R * percent / 100,
                color.G - color.G * percent / 100,
                color.B - color.B * percent / 100);
        }
    }
}

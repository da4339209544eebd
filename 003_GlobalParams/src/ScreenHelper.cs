/*
 * Pulls a point back inside the combined working area of all attached screens: any coordinate
 * outside the overall box is reset to 0.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GlobalParams
{
    public class ScreenHelper
    {
        /// <summary>
        /// 根据一个点得到一个不超过屏幕边界的新Point，超出边界的坐标置为0
        /// </summary>
        /// <param name="_point">指定位置</param>
        /// <returns></returns>
        public static Point GetScreenPoint(Point _point)
        {
            // The bounds start at 0, so the combined box always includes the origin, even if no
            // screen touches it.
            int left = 0, right = 0, up = 0, down = 0;
            Screen[] screens = Screen.AllScreens;
            Screen screen;
            Rectangle workingArea;
            int x, y, width, height;
            for (int i = 0; i < screens.Length; i++)
            {
                screen = screens[i];
                workingArea = screen.WorkingArea;
                x = workingArea.X;
                y = workingArea.Y;
                width = workingArea.Width;
                height = workingArea.Height;
                if (x < left) left = x;
                if (y < up) up = y;
                if (y + height > down) down = y + height;
                if (x + width > right) right = x + width;
            }
            // Each axis is checked on its own, and the edges count as inside. Example: with
            // screens spanning X 0..3840, X=4000 becomes 0 while Y is kept.
            if (_point.X < left) _point.X = 0;
            if (_point.X > right) _point.X = 0;
            if (_point.Y < up) _point.Y = 0;
            if (_point.Y > down) _point.Y = 0;
            return _point;
        }
    }
}

/*
 * Converts text to a Rectangle by delegating to ConfigInfo.ToRectangle.
 */
using System.Drawing;

namespace GlobalParams
{
    public static class RectangleHelper
    {
        public static Rectangle StringToRectangle(string text)
        {
            return ConfigInfo.ToRectangle(text);
        }
    }
}

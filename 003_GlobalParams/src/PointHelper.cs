/*
 * Converts text to a Point by delegating to ConfigInfo.ToPoint.
 */
using System.Drawing;

namespace GlobalParams
{
    public static class PointHelper
    {
        public static Point StringToPoint(string text)
        {
            return ConfigInfo.ToPoint(text);
        }
    }
}

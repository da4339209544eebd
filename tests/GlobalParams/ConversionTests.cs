/*
 * Checks the GlobalParams text conversions. Points and rectangles are read from
 * semicolon-separated text, and colours from text split on '=' or '|'. Integer, decimal and date
 * parsing each have a fallback value. ScreenHelper sets a point coordinate to zero on the axis
 * where it leaves the primary working area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GlobalParams;
using Xunit;

namespace Tests.GlobalParams
{
    public class ConversionTests
    {
        [Theory]
        [InlineData("10;20", 10, 20)]
        [InlineData("10", 0, 0)]
        public void PointText(string text, int x, int y)
        {
            // Text with only one part gives Point.Empty, (0, 0), not a partial point.
            Assert.Equal(new Point(x, y), PointHelper.StringToPoint(text));
        }

        [Theory]
        [InlineData("1;2;3;4", 1, 2, 3, 4)]
        [InlineData("1;2;3", 0, 0, 0, 0)]
        [InlineData("", 0, 0, 0, 0)]
        public void RectangleText(string text, int x, int y, int width, int height)
        {
            // Three parts or empty text both give Rectangle.Empty.
            Assert.Equal(new Rectangle(x, y, width, height), RectangleHelper.StringToRectangle(text));
        }

        [Theory]
        [InlineData("255=0=128", "255,0,128")]
        [InlineData("1|2|3", "1,2,3")]
        [InlineData("1=2", null)]
        [InlineData(" ", null)]
        public void ColourText(string text, string rgb)
        {
            // Fewer than three components, or blank text, give null rather than a colour.
            Color? colour = text.ToColor();
            Assert.Equal(rgb, colour == null ? null : colour.Value.R + "," + colour.Value.G + "," + colour.Value.B);
        }

        [Theory]
        [InlineData("12", 12)]
        [InlineData("x", 5)]
        public void IntText(string text, int value)
        {
            Assert.Equal(value, text.ToIntGlobal(5));
        }

        [Theory]
        [InlineData("1.5", 1.5)]
        [InlineData("abc", 2)]
        [InlineData(null, 2)]
        public void DecimalText(string text, double value)
        {
            // Null and non-numeric input both fall back to the 2m passed in.
            Assert.Equal((decimal)value, Exetension.ObjectToDecimal(text, 2m));
        }

        [Theory]
        [InlineData("2024-01-02", 2024)]
        [InlineData("bad", 1)]
        [InlineData(null, 1)]
        public void DateText(string text, int year)
        {
            // Unparsable and null text both give a date whose year is 1.
            Assert.Equal(year, Exetension.ToDateTime(text).Year);
        }

        [Fact]
        public void PointOutsideTheScreensIsSetToZero()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Rectangle.Right is one past the last column, so Right + 1 lies outside and only x is
            // set to 0. In the same way, y = -1 lies above the area.
            Assert.Equal(new Point(10, 20), ScreenHelper.GetScreenPoint(new Point(10, 20)));
            Assert.Equal(new Point(0, 20), ScreenHelper.GetScreenPoint(new Point(area.Right + 1, 20)));
            Assert.Equal(new Point(10, 0), ScreenHelper.GetScreenPoint(new Point(10, -1)));
        }
    }
}

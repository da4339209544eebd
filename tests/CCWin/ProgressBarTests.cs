/*
 * Shows SkinProgressBar on the Shown window and reads its pixels back from the screen. The checks
 * are that the fill is green up to the value, both plain and with a lime bar image tiled or
 * stretched, and that the marquee block moves.
 */
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    [Collection("Screen")]
    public class ProgressBarTests
    {
        /// <summary>
        /// A pixel counts as green when G beats both R and B by more than 60; lime passes and white
        /// does not.
        /// </summary>
        static bool Green(Color c) { return c.G > c.R + 60 && c.G > c.B + 60; }

        /// <summary>
        /// Returns the first green x on row 10 of the on-screen bar, or -1 when the row has no
        /// green; the marquee test uses it as the block's left edge.
        /// </summary>
        static int GreenStart(Control bar)
        {
            using (Bitmap image = Shown.Capture(bar))
                for (int x = 0; x < image.Width; x++)
                    if (Green(image.GetPixel(x, 10)))
                        return x;
            return -1;
        }

        [Theory]
        [InlineData(null)]
        [InlineData(BackStyle.Tile)]
        [InlineData(BackStyle.Stretch)]
        public void DrawsTheValueInEachStyle(BackStyle? barImage)
        {
            var bar = new SkinProgressBar { Size = new Size(200, 20), Value = 40, TextFormat = SkinProgressBar.TxtFormat.None };
            if (barImage != null)
            {
                bar.BarBack = new Bitmap(10, 10);
                using (Graphics g = Graphics.FromImage(bar.BarBack)) g.Clear(Color.Lime);
                bar.BarBackStyle = barImage.Value;
            }
            using (new Shown(bar))
            {
                // With Value 40, the fill of the 200 px bar ends between x 75 and x 85, so x 75 is
                // green and x 85 is not. After Value becomes 90 and a pump lets the bar repaint, x
                // 170 is green.
                Assert.True(Green(Shown.Pixel(bar, 20, 14)), Shown.Pixel(bar, 20, 14).ToString());
                Assert.True(Green(Shown.Pixel(bar, 75, 14)));
                Assert.False(Green(Shown.Pixel(bar, 85, 14)));
                bar.Value = 90;
                Shown.Pump(100);
                Assert.True(Green(Shown.Pixel(bar, 170, 14)));
            }
        }

        [Fact]
        public void MarqueeMovesAlong()
        {
            var bar = new SkinProgressBar { Size = new Size(200, 20), Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 20 };
            using (new Shown(bar))
            {
                var starts = new System.Collections.Generic.HashSet<int>();
                // Samples up to 40 frames, 30 ms apart, and stops once two different start
                // positions greater than 1 are seen. Starts of 0, 1 or -1 are not counted.
                for (int i = 0; i < 40 && starts.Count < 2; i++)
                {
                    int start = GreenStart(bar);
                    if (start > 1)
                        starts.Add(start);
                    Shown.Pump(30);
                }
                Assert.Equal(2, starts.Count);
            }
        }
    }
}

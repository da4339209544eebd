/*
 * Tests SkinTrackBar drawing and mouse handling. Each HSL bar style is drawn into a bitmap and
 * sampled at fixed points. The test checks that the HSL property takes an assigned colour object
 * as it is. Simulated mouse down, move and up events check how an x position maps to Value and
 * where the thumb is hit-tested.
 */
using System.Drawing;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    // SkinTrackBar, 104 x 30: the thumb (11 px) centre runs from x = 5 (Minimum) to x = 98 (Maximum) over the track.
    [Collection("Screen")]
    public class TrackBarTests
    {
        /// <summary>
        /// Blueness is B minus R. Pure blue gives 255 and any grey gives 0, so a larger value marks
        /// a pixel nearer to blue.
        /// </summary>
        static int Blueness(Color c) { return c.B - c.R; }

        [Theory]
        [InlineData(HSLTrackBarStyle.Saturation)]
        [InlineData(HSLTrackBarStyle.Opacity)]
        [InlineData(HSLTrackBarStyle.Img)]
        public void DrawsEachBarStyle(HSLTrackBarStyle style)
        {
            // Solid lime track and red thumb bitmaps make the Img style's output easy to
            // recognise. The other styles ignore them and shade from BaseColor.
            var bar = new SkinTrackBar { BaseColor = Color.Blue, BarStyle = style, Maximum = 100, Value = 50,
                Track = new Bitmap(20, 8), Bar = new Bitmap(11, 19) };
            using (Graphics g = Graphics.FromImage(bar.Track)) g.Clear(Color.Lime);
            using (Graphics g = Graphics.FromImage(bar.Bar)) g.Clear(Color.Red);
            using (Bitmap image = Shown.Draw(bar))
            {
                // At x = 20 and x = 85 the samples sit on the track on either side of the thumb.
                // At Value 50 the thumb centre is 5 + 0.5 × 93 = 51.5, so x = 51 falls inside the
                // thumb.
                Color left = image.GetPixel(20, 15), right = image.GetPixel(85, 15), thumb = image.GetPixel(51, 15);
                if (style == HSLTrackBarStyle.Img)
                {
                    Assert.Equal(Color.Lime.ToArgb(), left.ToArgb());
                    Assert.Equal(Color.Red.ToArgb(), thumb.ToArgb());
                }
                else if (style == HSLTrackBarStyle.Saturation)
                    Assert.True(Blueness(right) > Blueness(left) + 60, left + " " + right);   // grey to blue
                else
                    Assert.True(Blueness(left) > Blueness(right) + 60, left + " " + right);   // blue fading out
            }
        }

        [Fact]
        public void HslKeepsTheSaturationOfTheColourSet()
        {
            var hsl = new global::CCWin.Imaging.HslColor(200, 0.5, 0.5);
            var bar = new SkinTrackBar { BaseColor = Color.Blue };
            // Pure blue is fully saturated in HSL, so the bar built from BaseColor reports
            // saturation 1.0.
            Assert.Equal(1.0, bar.HSL.Saturation);
            bar.HSL = hsl;
            // Assert.Same shows that the setter stores the given object itself. Its saturation of
            // 0.5 is not replaced by that of BaseColor.
            Assert.Same(hsl, bar.HSL);
            Assert.Equal(0.5, hsl.Saturation);
        }

        [Theory]
        [InlineData(5, 0)]
        [InlineData(98, 100)]
        [InlineData(28, 25)]
        [InlineData(300, 100)]
        [InlineData(-20, 0)]
        public void ClickingAndDraggingMapsThePositionToTheValue(int x, int expected)
        {
            // The down at x = 70 lies off the thumb, whose centre is about 61 at Value 60. It sets
            // (70 − 5) × 100 / 93 ≈ 69.9, expected as 70, which is the first change. The move then
            // sets a second value; for x = 28 that is 23 × 100 / 93 ≈ 24.7, expected as 25.
            // Positions past either end clamp to 0 or 100. The up raises no further change.
            var bar = new SkinTrackBar { Maximum = 100, Value = 60 };
            int changes = 0;
            bar.ValueChanged += delegate { changes++; };
            using (new Shown(bar))
            {
                Shown.Mouse(bar, "Down", 70, 15);
                Shown.Mouse(bar, "Move", x, 15);
                Shown.Mouse(bar, "Up", x, 15);
                Assert.Equal(expected, bar.Value);
                Assert.Equal(2, changes);
            }
        }

        [Theory]
        [InlineData(50, 51, true)]
        [InlineData(50, 20, false)]
        [InlineData(0, 5, true)]
        public void TheThumbStandsWhereTheValueIs(int value, int x, bool onThumb)
        {
            // Value 0 puts the thumb centre at x = 5 and Value 50 puts it near x = 51. Moving onto
            // the thumb gives Hover, while x = 20 at Value 50 stays Normal.
            var bar = new SkinTrackBar { Maximum = 100, Value = value };
            using (new Shown(bar))
            {
                Shown.Mouse(bar, "Move", x, 15);
                Assert.Equal(onThumb ? global::CCWin.SkinClass.ControlState.Hover : global::CCWin.SkinClass.ControlState.Normal, bar.ScrollState);
            }
        }
    }
}

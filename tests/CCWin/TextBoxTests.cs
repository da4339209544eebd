/*
 * Checks how SkinTextBox draws and how it tracks the mouse, using a real window on screen. Red
 * counts the strong-red pixels in the bitmap that Shown.Capture returns for the box, which lets
 * the tests see a red watermark appear and disappear as Text changes. Mouse events sent to the
 * inner SkinTxt control move MouseState through Hover, Pressed and Normal.
 */
using System.Drawing;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so the screen tests do not draw
    /// over one another while a capture is taken.
    /// </summary>
    [Collection("Screen")]
    public class TextBoxTests
    {
        /// <summary>
        /// A pixel counts only if R is above 200 and both G and B are below 100. Pure red (255, 0,
        /// 0) counts, but dark red (128, 0, 0) and white do not.
        /// </summary>
        static int Red(SkinTextBox box)
        {
            int count = 0;
            using (Bitmap image = Shown.Capture(box))
                for (int y = 0; y < image.Height; y++)
                    for (int x = 0; x < image.Width; x++)
                    {
                        Color c = image.GetPixel(x, y);
                        if (c.R > 200 && c.G < 100 && c.B < 100) count++;
                    }
            return count;
        }

        [Fact]
        public void ShowsTheWatermarkWhileEmpty()
        {
            var box = new SkinTextBox { WaterText = "WWWW", WaterColor = Color.Red };
            using (new Shown(box))
            {
                // Above 20 red pixels means the watermark text is drawn. Once Text is non-empty,
                // no red pixel may remain.
                Assert.True(Red(box) > 20);
                box.Text = "typed";
                Shown.Pump(100);
                Assert.Equal(0, Red(box));
                box.Text = "";
                Shown.Pump(100);
                Assert.True(Red(box) > 20);
            }
        }

        [Fact]
        public void ShowsItsStateOnHoverAndFocus()
        {
            var box = new SkinTextBox();
            using (new Shown(box))
            {
                Shown.Mouse(box.SkinTxt, "Enter");
                Assert.Equal(ControlState.Hover, box.MouseState);
                // With the focus in the box, a mouse move over it is expected to report Pressed
                // rather than Hover.
                box.FocusNew();
                Shown.Pump(50);
                Shown.Mouse(box.SkinTxt, "Move", 5, 5);
                Assert.Equal(ControlState.Pressed, box.MouseState);
                Shown.Mouse(box.SkinTxt, "Leave");
                Assert.Equal(ControlState.Normal, box.MouseState);
            }
        }
    }
}

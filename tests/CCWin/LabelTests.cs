/*
 * Each ArtTextStyle is drawn off screen through Shown.Draw, and two kinds of pixel are counted:
 * strongly blue ones for the ForeColor text and strongly red ones for the BorderColor effect.
 * Every style must draw its text. Every style except None must also put more than 20 red pixels
 * around the text.
 */
using System.Drawing;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    [Collection("Screen")]
    public class LabelTests
    {
        [Theory]
        [InlineData(ArtTextStyle.None, false)]
        [InlineData(ArtTextStyle.Border, true)]
        [InlineData(ArtTextStyle.Relievo, true)]
        [InlineData(ArtTextStyle.Forme, true)]
        [InlineData(ArtTextStyle.Anamorphosis, true)]
        public void DrawsEachArtTextStyle(ArtTextStyle style, bool effect)
        {
            var label = new SkinLabel { AutoSize = false, Size = new Size(120, 30), ArtTextStyle = style, BorderSize = 4,
                BorderColor = Color.Red, ForeColor = Color.Blue, BackColor = Color.White, Text = "HHHHHH", Font = new Font("DejaVu Sans", 12, FontStyle.Bold) };
            int text = 0, border = 0;
            using (Bitmap image = Shown.Draw(label))
                for (int y = 0; y < image.Height; y++)
                    for (int x = 0; x < image.Width; x++)
                    {
                        Color c = image.GetPixel(x, y);
                        // A high blue channel with a low red one counts as text, and the next line
                        // counts the opposite as border; the white background matches neither.
                        if (c.B > 200 && c.R < 80) text++;
                        if (c.R > 200 && c.B < 80) border++;
                    }
            Assert.True(text > 50, "text pixels: " + text);
            Assert.Equal(effect, border > 20);
        }
    }
}

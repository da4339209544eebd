using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using M_Model;
using OCR340Library;
using Xunit;

namespace Tests.OCR340Library
{
    [Collection("Screen")]
    public class OcrServiceTests
    {
        // Each clean-up mode reads the amount that the screen rectangle shows. The "77" beside it is dropped by 纯白底 (keeps red text only),
        // by 黑底白字 (grey becomes background) and by the colour filter (keeps text near the amount's colour); without them it reads 36.8077.
        [Theory]
        [InlineData(DisturbImage.None, "White", "Black", null, null)]
        [InlineData(DisturbImage.平滑处理, "White", "Black", null, null)]
        [InlineData(DisturbImage.多次平滑, "White", "Black", null, null)]
        [InlineData(DisturbImage.双色底, "White", "Black", null, null)]
        [InlineData(DisturbImage.纯白底, "White", "Red", "Black", null)]
        [InlineData(DisturbImage.黑底白字, "Black", "White", "Gray", null)]
        [InlineData(DisturbImage.None, "Black", "Red", "Blue", "Red")]
        public void ReadGivesTheAmountShown(DisturbImage mode, string back, string fore, string otherFore, string moneyColor)
        {
            object[] texts = otherFore == null ? new object[] { "36.80", Color.FromName(fore) }
                : new object[] { "36.80", Color.FromName(fore), "77", Color.FromName(otherFore) };
            using (new ScreenText(Color.FromName(back), texts))
            {
                Rectangle r = ScreenText.Area;
                Color? color = moneyColor == null ? (Color?)null : Color.FromName(moneyColor);
                Assert.Equal(36.80m, new OcrService().Read(r.X, r.Y, r.Width, r.Height, mode, false, color));
            }
        }

        // 黑底白字 clears white specks of up to 16 pixels to black; the saved picture shows what the engine was given.
        [Fact]
        public void BlackBackgroundModeClearsSmallSpecksToBlack()
        {
            Rectangle r = ScreenText.Area;
            string img = Path.Combine(System.Environment.CurrentDirectory, "img");
            using (new ScreenText(Color.Black, "36.80", Color.White))
            using (var speck = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false,
                Bounds = new Rectangle(r.Right - 20, r.Bottom - 20, 3, 3), BackColor = Color.White })
            {
                speck.Show();
                speck.Refresh();
                Application.DoEvents();
                string[] before = Directory.Exists(img) ? Directory.GetFiles(img) : new string[0];
                Assert.Equal(36.80m, new OcrService().Read(r.X, r.Y, r.Width, r.Height, DisturbImage.黑底白字, true));
                using (var saved = new Bitmap(Directory.GetFiles(img).Except(before).Single()))
                    Assert.Equal(Color.Black.ToArgb(), saved.GetPixel(r.Width - 19, r.Height - 19).ToArgb());
            }
        }

        [Fact]
        public void ReadOfAnEmptyAreaFails()
        {
            Assert.Equal(decimal.MinValue, new OcrService().Read(ScreenText.Area.X, ScreenText.Area.Y, 0, 0, DisturbImage.None, false));
        }
    }
}

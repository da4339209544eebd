/*
 * Puts known text in a window on a fixed screen rectangle and points the OCR recogniser at it
 * through GlobalStatic fields. It then checks the first amount reported: the shown amount, or 0
 * for a blank window. The Screen collection keeps these tests from running alongside other tests
 * of that collection.
 */
using System;
using System.Drawing;
using System.IO;
using RecognizeMoney;
using Tests.OCR340Library;
using Xunit;

namespace Tests.RecognizeMoney
{
    [Collection("Screen")]
    public class HelperOCRTests
    {
        /// <summary>
        /// With reads every 100 ms, four failed reads take at least 400 ms, which the
        /// blank-rectangle test asserts.
        /// </summary>
        const int Interval = 100;

        // The OCR recogniser reads the rectangle that GlobalStatic.OCRX/OCRY/OCRWidth/OCRHeight give, every OCRMillSecond ms.
        static decimal? Recognise(ScreenText screen, out long elapsed)
        {
            Rectangle r = ScreenText.Area;
            Recognisers.Set("_OCRX", r.X);
            Recognisers.Set("_OCRY", r.Y);
            Recognisers.Set("_OCRWidth", r.Width);
            Recognisers.Set("_OCRHeight", r.Height);
            Recognisers.Set("_OCRMillSecond", Interval);
            // the OCR engine's data folder, which HelperOCR makes the current directory
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OCR_DIR", "OCR_SUBDIR"));
            string directory = Environment.CurrentDirectory;
            try
            {
                // Waits up to 15 s. A null result means nothing was reported, so the Assert.Equal
                // against a decimal then fails.
                return Recognisers.FirstAmount(new HelperOCR(), 15000, out elapsed);
            }
            finally
            {
                // Restored in finally because HelperOCR changes the current directory, even when
                // recognition throws.
                Directory.SetCurrentDirectory(directory);
            }
        }

        [Fact]
        public void ReportsTheAmountShownOnScreen()
        {
            long elapsed;
            using (ScreenText screen = new ScreenText(Color.White, "36.80", Color.Black))
                Assert.Equal(36.80m, Recognise(screen, out elapsed));
        }

        [Fact]
        public void BlankRectangleGivesZeroAfterFourFailedReads()
        {
            long elapsed;
            using (ScreenText screen = new ScreenText(Color.White))
                Assert.Equal(0m, Recognise(screen, out elapsed));
            Assert.True(elapsed >= 4 * Interval, "0 came after " + elapsed + " ms");
        }
    }
}

/*
 * Runs FrmMain end to end. Recogniser settings are written through Recognisers.Set, and ScreenText
 * draws the amount at ScreenText.Area. The test pumps the message loop until the form's only Label
 * shows "36.80" or 15 seconds pass.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GlobalParams;
using Internal;
using M_Model;
using Tests.OCR340Library;
using Tests.RecognizeMoney;
using Xunit;

namespace Tests.Internal
{
    [Collection("Screen")]
    public class FrmMainTests
    {
        // The main window starts the recogniser that GlobalStatic.CurrentMoneyRec selects (here the screen OCR of the
        // OCRX/OCRY/OCRWidth/OCRHeight rectangle) and shows the amount it reports.
        [Fact]
        public void ShowsTheAmountOfTheSelectedRecogniser()
        {
            Rectangle r = ScreenText.Area;
            Recognisers.Set("_CurrentMoneyRec", M_RecoginzeMoneyType.OCR);
            Recognisers.Set("_OCRX", r.X);
            Recognisers.Set("_OCRY", r.Y);
            Recognisers.Set("_OCRWidth", r.Width);
            Recognisers.Set("_OCRHeight", r.Height);
            Recognisers.Set("_OCRMillSecond", 100);
            // AppStartFile is placed in the test output folder so paths derived from it resolve
            // there.
            GlobalStatic.AppStartFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Internal.dll.exe");
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OCR_DIR", "OCR_SUBDIR"));
            // The current directory is saved here and restored in finally, so any change made
            // during the form run does not reach later tests.
            string directory = Environment.CurrentDirectory;
            try
            {
                using (new ScreenText(Color.White, "36.80", Color.Black))
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Label label = form.Controls.OfType<Label>().Single();
                    Stopwatch watch = Stopwatch.StartNew();
                    // DoEvents lets the form's queued updates run on this thread. Without it the
                    // label could never change inside the loop.
                    while (label.Text != "36.80" && watch.ElapsedMilliseconds < 15000)
                        Application.DoEvents();
                    form.Close();
                    Assert.Equal("36.80", label.Text);
                }
            }
            finally
            {
                // CurrentMoneyRec is reset to None so the OCR choice does not carry over into
                // other tests.
                Recognisers.Set("_CurrentMoneyRec", M_RecoginzeMoneyType.None);
                Directory.SetCurrentDirectory(directory);
            }
        }
    }
}

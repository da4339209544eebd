/*
 * Drives the CCWin skinned forms, the message box, the controls and the painting helpers, and
 * checks what they paint or compute. Window tests show real forms, pump messages with
 * Application.DoEvents, then sample single pixels or pixel areas from a drawn bitmap and compare
 * them within the Near tolerance. Mouse input is fed by calling the controls' protected handlers
 * through Call, not through the window system. The other tests draw into an in-memory Bitmap or
 * call helpers directly and compare exact values. Because the class is in the xUnit "Screen"
 * collection, it does not run in parallel with other tests in that collection.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin;
using CCWin.Imaging;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;
using static Tests.CCWin.CaptureTests;

namespace Tests.CCWin
{
    // The skinned windows, the message box and the controls, shown under Xvfb; what they paint is read back with DrawToBitmap.
    [Collection("Screen")]
    public class CCWinTests
    {
        static void Click(Control control, Rectangle rect)
        {
            // The press lands at the centre of rect; for (10, 20, 30, 10) that is (10 + 15, 20 +
            // 5) = (25, 25).
            var e = new MouseEventArgs(MouseButtons.Left, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2, 0);
            Call(control, "OnMouseDown", e);
            Call(control, "OnMouseUp", e);
            // Pumps the messages that the press and release may have posted, so the state they
            // cause is visible before the caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// Only R, G and B are compared, so alpha is ignored; (200, 40, 40) and (210, 50, 30) match
        /// at the default tolerance of 12.
        /// </summary>
        static bool Near(Color a, Color b, int tolerance = 12)
        {
            return Math.Abs(a.R - b.R) <= tolerance && Math.Abs(a.G - b.G) <= tolerance && Math.Abs(a.B - b.B) <= tolerance;
        }

        /// <summary>
        /// The expected colours are 0xRRGGBB ints; Color.FromArgb(int) gives them zero alpha, which
        /// does not matter because Near ignores alpha.
        /// </summary>
        [Theory]
        [InlineData(typeof(TalteNiaMain), 0xF0F0F0, 0xF0F0F0)]
        [InlineData(typeof(Skin_DevExpress), 0xFFFFFF, 0xFFFFFF)]
        [InlineData(typeof(Skin_Mac), 0xE6E6E6, 0xF0F0F0)]
        [InlineData(typeof(Skin_Metro), 0x8B8FC2, 0xF0F0F0)]
        [InlineData(typeof(Skin_VS), 0xD6DBE9, 0x2A3A56)]
        public void ThemePaintsCaptionBackgroundAndBorder(Type theme, int caption, int client)
        {
            using (var form = (TalteNiaMain)Activator.CreateInstance(theme))
            {
                // With no title text and no icon, nothing is drawn over the caption pixel sampled
                // at a third of the width, 2 px down.
                form.Text = "";
                form.ShowIcon = false;
                // The plain skinned form gets an explicit back colour so its client pixel has a
                // known value, like the themes do.
                if (theme == typeof(TalteNiaMain))
                    form.BackColor = Color.FromArgb(0xF0, 0xF0, 0xF0);
                form.Show();
                Application.DoEvents();
                using (Bitmap shot = Shown.Draw(form))
                {
                    Assert.True(Near(shot.GetPixel(form.Width / 3, 2), Color.FromArgb(caption)), "caption " + shot.GetPixel(form.Width / 3, 2));
                    // The client sample is taken 30 px below the caption, in the middle of the
                    // width, so it falls in neither the caption nor the border.
                    Color inside = shot.GetPixel(form.Width / 2, form.CaptionHeight + 30);
                    Assert.True(Near(inside, Color.FromArgb(client)), "client " + inside);
                    // The left border pixel must differ from the client colour by more than 4 in
                    // at least one channel, so a border is really painted.
                    Assert.False(Near(shot.GetPixel(0, form.Height / 2), inside, 4), "border");
                }
                form.Close();
            }
        }

        [Fact]
        public void ControlBoxMinimisesMaximisesAndClosesWithItsShadow()
        {
            var form = new TalteNiaMain();
            // Without a window manager (Xvfb) a shown window keeps its state: the requests are read back before the window exists.
            Click(form, form.MaxRect);
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            // A second click on the maximise box toggles the form back to Normal.
            Click(form, form.MaxRect);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Click(form, form.MiniRect);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            // The form is put back to Normal so that it is shown in that state and its shadow can
            // be measured.
            form.WindowState = FormWindowState.Normal;

            // The count of open shadow windows is taken first, so the test only needs exactly one
            // new one and does not depend on forms left open earlier.
            int shadows = Application.OpenForms.OfType<TalteNiaForm>().Count();
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(100, 100);
            form.Show();
            Application.DoEvents();
            // The newest open TalteNiaForm is taken as the shadow that this Show created.
            TalteNiaForm shadow = Application.OpenForms.OfType<TalteNiaForm>().Last();
            Assert.Equal(shadows + 1, Application.OpenForms.OfType<TalteNiaForm>().Count());
            // The shadow surrounds the form by ShadowWidth on every side; with a width of 5 and a
            // form at (100, 100) sized 300 x 200, it is at (95, 95) sized 310 x 210.
            Assert.Equal(Rectangle.Inflate(form.Bounds, form.ShadowWidth, form.ShadowWidth), shadow.Bounds);
            form.Location = new Point(150, 120);
            Application.DoEvents();
            // Moving the form moves the shadow with it, so it stays offset by ShadowWidth up and
            // left: (150 - 5, 120 - 5) = (145, 115) for a width of 5.
            Assert.Equal(new Point(150 - form.ShadowWidth, 120 - form.ShadowWidth), shadow.Location);
            Click(form, form.CloseRect);
            // Clicking the close box disposes both the form and its shadow, not just hides them.
            Assert.True(form.IsDisposed);
            Assert.True(shadow.IsDisposed);
        }

        [Fact]
        public void CustomSysButtonRaisesItsClickAndFormWithoutShadowHasNone()
        {
            using (var form = new Skin_DevExpress())
            {
                var button = new CmSysButton { Name = "skin" };
                form.SysButtonItems.Add(button);
                CmSysButton clicked = null;
                form.SysBottomClick += (s, e) => clicked = e.SysButton;
                // The count before and after Show must be equal, meaning this theme opens no
                // shadow window.
                int shadows = Application.OpenForms.OfType<TalteNiaForm>().Count();
                form.Show();
                Application.DoEvents();
                Assert.Equal(shadows, Application.OpenForms.OfType<TalteNiaForm>().Count());
                // A custom system button sits to the left of the minimise box, separated by
                // ControlBoxSpace and offset by its own width.
                Assert.Equal(form.MiniRect.X - form.ControlBoxSpace - button.Size.Width, button.Bounds.X);
                Click(form, button.Bounds);
                // SysBottomClick hands back the exact button instance that was clicked.
                Assert.Same(button, clicked);
                form.Close();
            }
        }

        /// <summary>
        /// Each case gives the button set, the index of the button to click in the box's SkinButton
        /// order, the result expected and how many buttons the box should show.
        /// </summary>
        [Theory]
        [InlineData(MessageBoxButtons.OK, 0, DialogResult.OK, 1)]
        [InlineData(MessageBoxButtons.OKCancel, 1, DialogResult.Cancel, 2)]
        [InlineData(MessageBoxButtons.AbortRetryIgnore, 2, DialogResult.Ignore, 3)]
        [InlineData(MessageBoxButtons.YesNoCancel, 1, DialogResult.No, 3)]
        [InlineData(MessageBoxButtons.YesNo, 0, DialogResult.Yes, 2)]
        [InlineData(MessageBoxButtons.RetryCancel, 0, DialogResult.Retry, 2)]
        public void MessageBoxReturnsTheButtonClicked(MessageBoxButtons buttons, int index, DialogResult expected, int count)
        {
            using (var box = new MessageBoxForm())
            {
                int shown = 0;
                // The buttons exist only once the dialog is shown, so they are counted and clicked
                // from the Shown handler.
                box.Shown += delegate
                {
                    SkinButton[] all = box.Controls.OfType<SkinButton>().ToArray();
                    shown = all.Length;
                    // BeginInvoke queues the click, so it runs from the dialog's message loop
                    // after Shown returns; ShowMessageBoxDialog then returns the clicked button's
                    // result.
                    box.BeginInvoke(new MethodInvoker(all[index].PerformClick));
                };
                Assert.Equal(expected, box.ShowMessageBoxDialog(new MessageBoxArgs(null, "text", "caption", buttons, null, MessageBoxDefaultButton.Button1)));
                // Checks the number of buttons, so a missing button cannot pass just because the
                // index happened to hit the expected one.
                Assert.Equal(count, shown);
            }
        }

        [Fact]
        public void MessageBoxDrawsIconAndTextAndCopiesThemWithCtrlC()
        {
            using (var box = new MessageBoxForm())
            {
                // The bitmap and the clipboard text are captured inside Shown while the box is on
                // screen, then checked after the dialog returns.
                Bitmap shot = null;
                string copied = null;
                box.Shown += delegate
                {
                    shot = Shown.Draw(box);
                    // Ctrl+C typed on the focused button reaches the box through KeyPreview.
                    Control button = box.Controls.OfType<SkinButton>().First();
                    // This message is passed through the button's non-public ProcessKeyMessage, so
                    // the box's key preview sees it before the button does.
                    Message m = Message.Create(button.Handle, 0x0102, (IntPtr)3, IntPtr.Zero);
                    typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { m });
                    copied = Clipboard.GetText();
                    // Closing is queued rather than done inside Shown, so the modal call returns
                    // after the handler has finished.
                    box.BeginInvoke(new MethodInvoker(box.Close));
                };
                box.ShowMessageBoxDialog(new MessageBoxArgs(null, "Hello from the box", "Caption", MessageBoxButtons.OK, SystemIcons.Error, MessageBoxDefaultButton.Button1));
                // The copied text is the caption, a blank line, then the message body.
                Assert.Equal("Caption" + Environment.NewLine + Environment.NewLine + "Hello from the box", copied);
                // The icon is expected at 12 px inside the border padding and 12 px below the
                // caption, at the 32 x 32 system icon size.
                Rectangle icon = new Rectangle(box.BorderPadding.Left + 12, box.BorderPadding.Top + box.CaptionHeight + 12, 32, 32);
                // SystemIcons.Error should leave at least one strongly red pixel (R > 150, G < 90)
                // inside that square.
                Assert.Contains(Enumerable.Range(0, 32 * 32).Select(i => shot.GetPixel(icon.X + i % 32, icon.Y + i / 32)), c => c.R > 150 && c.G < 90);
                // The message text is expected 12 px to the right of the icon, on the icon's top
                // row; a 60 x 16 strip must hold at least one dark pixel.
                Rectangle text = new Rectangle(icon.Right + 12, icon.Y, 60, 16);
                Assert.Contains(Enumerable.Range(0, 60 * 16).Select(i => shot.GetPixel(text.X + i % 60, text.Y + i / 60)), c => c.R < 100 && c.G < 100 && c.B < 100);
                // The bitmap was created inside the Shown handler, so it is disposed by hand
                // instead of in a using block.
                shot.Dispose();
            }
        }

        [Fact]
        public void SkinButtonPaintsItsStateAndClicks()
        {
            using (var form = new Form())
            {
                // An empty Text means no glyphs cover the sampled pixel, so it shows only the
                // button's painted colour.
                var button = new SkinButton { BaseColor = Color.FromArgb(200, 40, 40), Size = new Size(80, 30), Text = "" };
                form.Controls.Add(button);
                bool clicked = false;
                button.Click += delegate { clicked = true; };
                form.Show();
                Application.DoEvents();
                Color normal, hover;
                using (Bitmap shot = Shown.Draw(button))
                    normal = shot.GetPixel(40, 22);
                // Entering the button switches it to its hover look; the same pixel is then drawn
                // again and compared.
                Call(button, "OnMouseEnter", EventArgs.Empty);
                using (Bitmap shot = Shown.Draw(button))
                    hover = shot.GetPixel(40, 22);
                Assert.True(normal.R > normal.G + 60 && normal.R > normal.B + 60, "normal " + normal);
                // Hover must raise green while keeping red at least as high, so the red base is
                // painted lighter.
                Assert.True(hover.G > normal.G && hover.R >= normal.R, "hover " + hover);
                button.PerformClick();
                Assert.True(clicked);
            }
        }

        [Theory]
        [InlineData(1.0)]
        [InlineData(0.5)]
        public void SkinToolTipDrawsTitleTextAndIcon(double opacity)
        {
            using (var label = new Label())
            using (var tip = new SkinToolTip { ToolTipTitle = "Title", Opacity = opacity })
            using (var bitmap = new Bitmap(200, 60))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // A solid blue 16 x 16 icon makes the icon area easy to find by its colour.
                var icon = new Bitmap(16, 16);
                using (Graphics ig = Graphics.FromImage(icon))
                    ig.Clear(Color.Blue);
                tip.Image = icon;
                tip.BackColor = Color.White;
                tip.BackColor2 = Color.White;
                // A black background means each colour read back shows how much the tip's opacity
                // let through.
                g.Clear(Color.Black);
                var e = new DrawToolTipEventArgs(g, label, label, new Rectangle(0, 0, 200, 60), "tip text", Color.White, Color.Black, SystemFonts.DefaultFont);
                Call(tip, "OnDraw", e);
                // the border (204, 153, 51) and the white fill both at the tip's opacity, over black
                Func<int, int> mix = c => (int)(c * opacity + 255 * opacity * (1 - opacity));
                Assert.True(Near(bitmap.GetPixel(0, 30), Color.FromArgb(mix(204), mix(153), mix(51)), 4), "border " + bitmap.GetPixel(0, 30));
                Assert.True(bitmap.GetPixel(12, 12).B > 100 && bitmap.GetPixel(12, 12).R < 100, "icon " + bitmap.GetPixel(12, 12));
                var pixels = Enumerable.Range(0, 200 * 60).Select(i => bitmap.GetPixel(i % 200, i / 200)).ToList();
                // The title row lies in the first 20 rows; the tip text is looked for from row 22
                // on, so the two searches do not overlap.
                Assert.Contains(pixels.Take(200 * 20), c => c.R > c.B + 40 && c.G < c.R);      // title in brown
                Assert.Contains(pixels.Skip(200 * 22), c => c.R > c.B + 60 && c.G > c.B + 20);  // tip in chocolate
            }
        }

        [Fact]
        public void GlassPainterLightsThePositionedStripAndRejectsFactorsOutsideZeroOne()
        {
            using (var bitmap = new Bitmap(100, 40))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Black);
                // Factor 0.5 places the glass on the top part only, so a pixel near the top edge
                // is lit and one lower down stays pure black.
                GlassPainter.RenderRectangleGlass(g, new Rectangle(0, 0, 100, 40), 4, RoundStyle.None, GlassPosition.Top, 90f, 0.5f, Color.White, 220, 60);
                Assert.True(bitmap.GetPixel(50, 1).R > 150);
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 30).ToArgb());
                g.Clear(Color.Black);
                GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 0, 100, 40));
                // The elliptical glass lights the upper part: at x = 50, row 12 must be at least
                // 40 brighter in red than row 35.
                Assert.True(bitmap.GetPixel(50, 12).R > bitmap.GetPixel(50, 35).R + 40);
                // Factors of 1 and 0 are both rejected with ArgumentException.
                Assert.Throws<ArgumentException>(() => GlassPainter.RenderRectangleGlass(g, new Rectangle(0, 0, 100, 40), 4, RoundStyle.All, GlassPosition.Top, 90f, 1f));
                Assert.Throws<ArgumentException>(() => GlassPainter.RenderEllipseGlass(g, new Rectangle(0, 0, 100, 40), GlassPosition.Top, 0f));
            }
        }

        [Theory]
        [InlineData(PixelFormat.Format32bppArgb)]
        [InlineData(PixelFormat.Format24bppRgb)]
        public void FastBitmapReadsWhatItWrites(PixelFormat format)
        {
            using (var fast = new FastBitmap(4, 3, format))
            {
                // Pixels are read and written only between Lock and Unlock; the values reach
                // fast.Bitmap on Unlock.
                fast.Lock();
                fast.SetPixel(2, 1, Color.FromArgb(255, 10, 200, 30));
                Assert.Equal(Color.FromArgb(255, 10, 200, 30).ToArgb(), fast.GetPixel(2, 1).ToArgb());
                // Intensity weights R, G and B by 0.3, 0.59 and 0.11: 3 + 118 + 3.3 = 124.3,
                // stored as the byte 124.
                Assert.Equal((byte)(0.3 * 10 + 0.59 * 200 + 0.11 * 30), fast.GetIntensity(2, 1));
                fast.Unlock();
                // After Unlock, the plain Bitmap shows the same colour, so the locked write was
                // carried back, in both 32 bpp and 24 bpp formats.
                Assert.Equal(Color.FromArgb(255, 10, 200, 30).ToArgb(), fast.Bitmap.GetPixel(2, 1).ToArgb());
            }
        }

        [Fact]
        public void AverageColorOfHalfRedHalfBlueIsOpaquePurple()
        {
            using (var bitmap = new Bitmap(4, 2))
            {
                // The two left columns are red and the two right ones blue: 8 pixels, half of each
                // colour.
                for (int x = 0; x < 4; x++)
                    for (int y = 0; y < 2; y++)
                        bitmap.SetPixel(x, y, x < 2 ? Color.Red : Color.Blue);
                // Red averages to 255 * 4 / 8 = 127.5, kept as 127; blue likewise; green stays 0
                // and alpha stays 255.
                Assert.Equal(Color.FromArgb(255, 127, 0, 127), BitmapHelper.GetImageAverageColor(bitmap));
            }
            Assert.Throws<ArgumentNullException>(() => BitmapHelper.GetImageAverageColor(null));
        }

        /// <summary>
        /// Hue 400 becomes 40, 360 stays 360, and -5 becomes 0; saturation and luminance are
        /// clamped to 0..1, for example 1.5 becomes 1 and -0.5 becomes 0.
        /// </summary>
        [Theory]
        [InlineData(400, 1.5, 0.25, 40, 1.0, 0.25)]
        [InlineData(360, -1, 2, 360, 0.0, 1.0)]
        [InlineData(-5, 0.5, -0.5, 0, 0.5, 0.0)]
        public void HslColorWrapsHueAndClampsSaturationAndLuminance(int hue, double sat, double lum, int hueOut, double satOut, double lumOut)
        {
            var hsl = new HslColor(hue, sat, lum);
            Assert.Equal(hueOut, hsl.Hue);
            Assert.Equal(satOut, hsl.Saturation);
            Assert.Equal(lumOut, hsl.Luminance);
        }

        [Theory]
        [InlineData(255, 0, 0, 0, 1.0, 0.5)]
        [InlineData(51, 102, 153, 210, 0.5, 0.4)]
        [InlineData(100, 100, 100, 0, 0.0, 0.392)]
        [InlineData(0, 255, 255, 180, 1.0, 0.5)]
        public void ColorConverterExRoundTripsThroughHsl(int r, int g, int b, int hue, double sat, double lum)
        {
            // For (51, 102, 153): max 0.6, min 0.2, so L = 0.4 and S = 0.4 / 0.8 = 0.5; blue is
            // the max, so hue = 240 + 60 * (0.2 - 0.4) / 0.4 = 210.
            HslColor hsl = ColorConverterEx.ColorToHSL(Color.FromArgb(r, g, b));
            Assert.Equal(hue, hsl.Hue);
            Assert.Equal(sat, hsl.Saturation, 3);
            Assert.Equal(lum, hsl.Luminance, 3);
            // The conversion back to RGB must give the exact starting colour, not just a close
            // one.
            Assert.Equal(Color.FromArgb(r, g, b), ColorConverterEx.HSLToColor(hsl));
        }

        [Fact]
        public void ScopeHelpersRestoreTheGraphicsState()
        {
            using (var bitmap = new Bitmap(10, 10))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Starting from None, a restored mode can be told apart from the AntiAlias mode
                // set inside the scope.
                g.SmoothingMode = SmoothingMode.None;
                using (new AntiAliasGraphics(g))
                    Assert.Equal(SmoothingMode.AntiAlias, g.SmoothingMode);
                Assert.Equal(SmoothingMode.None, g.SmoothingMode);
                // Inside the scope the clip is the given 3 x 3 region; after disposal the clip is
                // infinite again.
                using (new NewClipGraphics(g, new Region(new Rectangle(2, 2, 3, 3)), true))
                    Assert.Equal(new RectangleF(2, 2, 3, 3), g.ClipBounds);
                Assert.True(g.Clip.IsInfinite(g));
            }
        }

        [Fact]
        public void ImageDrawRectStretchesTheChosenFrameAsNineSlices()
        {
            // Three 6x6 frames side by side; frame 2 has red corners 2 px wide, a green middle and blue edges.
            using (var strip = new Bitmap(18, 6))
            using (var target = new Bitmap(30, 20))
            using (Graphics g = Graphics.FromImage(target))
            {
                for (int x = 0; x < 18; x++)
                    for (int y = 0; y < 6; y++)
                    {
                        // fx is the column inside a 6 px frame; columns 0-1 and 4-5, like rows 0-1
                        // and 4-5, are the 2 px edges.
                        int fx = x % 6;
                        bool edgeX = fx < 2 || fx >= 4, edgeY = y < 2 || y >= 4;
                        // Only the strip columns 6..11 (x / 6 == 1) are coloured, so any pixel
                        // copied from another frame would come out black.
                        strip.SetPixel(x, y, x / 6 != 1 ? Color.Black : edgeX && edgeY ? Color.Red : edgeX || edgeY ? Color.Blue : Color.Lime);
                    }
                // Frame 2 of 3 picks strip columns 6..11; the margin rectangle has Left, Top,
                // Right and Bottom of 2, matching the 2 px corners.
                ImageDrawRect.DrawRect(g, strip, new Rectangle(0, 0, 30, 20), Rectangle.FromLTRB(2, 2, 2, 2), 2, 3);
                // The corners are copied unstretched into the target corners, so both the first
                // and the last target pixel are red.
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(29, 19).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(15, 0).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), target.GetPixel(0, 10).ToArgb());
                // The green middle is stretched across the 26 x 16 interior, so the target's
                // centre is lime.
                Assert.Equal(Color.Lime.ToArgb(), target.GetPixel(15, 10).ToArgb());
            }
        }

        [Theory]
        [InlineData(RoundStyle.All, false, false, false, false)]
        [InlineData(RoundStyle.Top, false, false, true, true)]
        [InlineData(RoundStyle.Left, false, true, false, true)]
        [InlineData(RoundStyle.None, true, true, true, true)]
        public void GraphicsPathHelperRoundsTheChosenCorners(RoundStyle style, bool topLeft, bool topRight, bool bottomLeft, bool bottomRight)
        {
            // With radius 8, a rounded corner leaves its point (1, 1)-style sample outside the
            // path, while a square corner keeps it inside.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(0, 0, 40, 20), 8, style, false))
            {
                Assert.Equal(new Rectangle(0, 0, 40, 20), Rectangle.Round(path.GetBounds()));
                Assert.Equal(new[] { topLeft, topRight, bottomLeft, bottomRight },
                    new[] { path.IsVisible(1, 1), path.IsVisible(38, 1), path.IsVisible(1, 18), path.IsVisible(38, 18) });
                // The centre is inside for every style, so a failed corner check cannot come from
                // an empty path.
                Assert.True(path.IsVisible(20f, 10f));
            }
            // Passing true gives a path one pixel smaller, so its bounds are 39 x 19 instead of 40
            // x 20.
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(new Rectangle(0, 0, 40, 20), 8, style, true))
                Assert.Equal(new Rectangle(0, 0, 39, 19), Rectangle.Round(path.GetBounds()));
        }
    }
}

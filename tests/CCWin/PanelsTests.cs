/*
 * Each test builds one control, often hosts it with Show, and drives it by handler name ("Move",
 * "Down", "Click", OnClick) through the Mouse and Call helpers imported from CaptureTests. It then
 * checks the events raised, the properties and the pixels. Pictures come from Shown.Draw, except
 * for NCPanel, which is copied from the screen: its ClientSize is 8 px smaller than its bounds, so
 * its border lies outside the client area. Colours are compared with Near, a per-channel
 * tolerance, because gradients and antialiasing shift exact values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.SkinControl;
using Xunit;
using static Tests.CCWin.CaptureTests;

namespace Tests.CCWin
{
    // The colour pickers, the on-screen keyboard, the panels, the tool-strip renderer and the painters.
    // The NC panel is read back from the screen, so these share the screen tests' collection; windows stand at the left.
    [Collection("Screen")]
    public class PanelsTests
    {
        /// <summary>
        /// Puts the control on a borderless white form of the given client size at (40, 560) and
        /// pumps messages five times, 20 ms apart, so handles, layout and the first paint are done
        /// before the test reads anything. The caller owns the returned form and disposes it.
        /// </summary>
        static Form Show(Control control, Size size)
        {
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 560), ClientSize = size, FormBorderStyle = FormBorderStyle.None, BackColor = Color.White, ShowInTaskbar = false };
            form.Controls.Add(control);
            form.Show();
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return form;
        }

        // What a click on the key does (PerformClick does nothing while another test's modal window disables this one).
        static void Press(SkinButton button)
        {
            Call(button, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Each of R, G and B may differ by at most tolerance. With the default 40, (200, 30, 10)
        /// is near (230, 0, 0) but not near (250, 0, 0), because 250 - 200 = 50.
        /// </summary>
        static bool Near(Color a, Color b, int tolerance = 40)
        {
            return Math.Abs(a.R - b.R) <= tolerance && Math.Abs(a.G - b.G) <= tolerance && Math.Abs(a.B - b.B) <= tolerance;
        }

        [Fact]
        public void ColorBoxPicksTheClickedColourButNotItsFrame()
        {
            // The palette image is missing (a blank placeholder); a palette laid out as ColorBox reads it stands in.
            var palette = new Bitmap(165, 35);
            using (Graphics g = Graphics.FromImage(palette))
            {
                // The near-white 0xFE fill stands for the frame and the blue square, covering x
                // 39..52 and y 2..15, for one colour cell. Point (45, 8) falls in the cell; point
                // (100, 30) falls on the fill and must raise no event.
                g.Clear(Color.FromArgb(0xFE, 0xFE, 0xFE));
                g.FillRectangle(Brushes.Blue, 39, 2, 14, 14);
            }
            using (var box = new ColorBox { Size = new Size(300, 300) })
            {
                // Sets the private image field by reflection. The next assertion expects the box
                // at the bitmap's 165 x 35 size even though 300 x 300 was set in the initializer.
                typeof(ColorBox).GetField("image", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(box, palette);
                Assert.Equal(new Size(165, 35), box.Size);
                int raised = 0;
                Color picked = Color.Empty;
                box.ColorChanged += (s, e) => { raised++; picked = e.Color; };
                Mouse(box, "Move", MouseButtons.None, new Point(45, 8));
                Call(box, "OnClick", EventArgs.Empty);
                Assert.Equal(1, raised);
                Assert.Equal(Color.Blue.ToArgb(), picked.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), box.SelectedColor.ToArgb());
                Mouse(box, "Move", MouseButtons.None, new Point(100, 30));
                Call(box, "OnClick", EventArgs.Empty);
                // The click on the frame leaves the count at 1, so the colour picked before stays
                // selected.
                Assert.Equal(1, raised);
                // The palette bitmap is near-white at (20, 16), so the blue found there must be
                // painted by the box itself to show SelectedColor.
                using (Bitmap shot = Shown.Draw(box))
                    Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(20, 16).ToArgb());
            }
        }

        [Fact]
        public void ColorSelectPanelPicksHueAcrossAndLuminanceDownByClickAndDrag()
        {
            var panel = new SkinColorSelectPanel { Size = new Size(360, 100) };
            using (Form form = Show(panel, new Size(360, 100)))
            {
                int raised = 0;
                panel.SelectedColorChanged += delegate { raised++; };
                // With the panel 360 wide and 100 high, x gives the hue in degrees and y gives the
                // luminance, falling from 1 at the top. (120, 50) yields hue 120 at luminance 0.5,
                // which is pure green (0, 255, 0); (240, 25) yields hue 240 at 0.75.
                Mouse(panel, "Down", MouseButtons.Left, new Point(120, 50));
                Assert.Equal(1, raised);
                Assert.Equal(Color.FromArgb(0, 255, 0), panel.SelectedColor);
                Mouse(panel, "Move", MouseButtons.Left, new Point(240, 25));
                Assert.Equal(2, raised);
                Assert.Equal(240, panel.SelectedHsl.Hue);
                Assert.Equal(0.75, panel.SelectedHsl.Luminance);
                // This point lies past the right edge and above the top, so the luminance is
                // clamped at 1.0 instead of reaching 1 - (-20 / 100) = 1.2.
                Mouse(panel, "Move", MouseButtons.Left, new Point(500, -20));
                Assert.Equal(1.0, panel.SelectedHsl.Luminance);
                panel.CanDragChangeColor = false;
                Mouse(panel, "Move", MouseButtons.Left, new Point(60, 50));
                Assert.Equal(3, raised);
                using (Bitmap shot = Shown.Draw(panel))
                {
                    // In the drawn spectrum, hue 0 (red) sits in the left column and hue 120
                    // (lime) at x 120, one degree per pixel across the 360 px width.
                    Assert.True(Near(shot.GetPixel(0, 50), Color.Red), "hue 0 at the left " + shot.GetPixel(0, 50));
                    Assert.True(Near(shot.GetPixel(120, 50), Color.Lime), "hue 120 " + shot.GetPixel(120, 50));
                }
            }
        }

        [Fact]
        public void PassKeyTypesLettersDigitsCapsAndShiftIntoItsTextBox()
        {
            using (var text = new TextBox())
            using (var keys = new PassKey(30, 500, text))
            {
                keys.Show();
                Application.DoEvents();
                // PassKey takes its screen position from the first two constructor arguments.
                Assert.Equal(new Point(30, 500), keys.Location);
                // Finds a key by the caption it shows at that moment and requires exactly one
                // match. After Caps or Shift, the letters and symbols are therefore looked up by
                // their changed captions.
                Func<string, SkinButton> key = t => keys.Controls.OfType<SkinButton>().Single(b => b.Text == t);
                Press(key("a"));
                Press(key("1"));
                Press(key("Caps"));
                Press(key("A"));
                Press(key("Caps"));
                // Shift stays in effect for the next three presses: "!", "B" and "?" all come out
                // shifted, which gives "a1A!B?".
                Press(key("Shift"));
                Press(key("!"));
                Press(key("B"));
                Press(key("?"));
                Assert.Equal("a1A!B?", text.Text);
                // The key with this caption removes the last character, so "a1A!B?" becomes
                // "a1A!B".
                Press(key("退格"));
                Assert.Equal("a1A!B", text.Text);
            }
        }

        [Theory]
        [InlineData("确定")]
        [InlineData("关闭")]
        public void PassKeyEnterAndCloseCloseIt(string name)
        {
            using (var keys = new PassKey(30, 500, new TextBox()))
            {
                keys.Show();
                Application.DoEvents();
                // Pressing either of the two keys given in the data must dispose the keyboard
                // window, which is checked through IsDisposed.
                Press(keys.Controls.OfType<SkinButton>().Single(b => b.Text == name));
                Assert.True(keys.IsDisposed);
            }
        }

        [Fact]
        public void NCPanelPaintsItsBorderAndRoundedCornersAroundTheClientArea()
        {
            // The panel is 200 x 120 with a 4 px border, so the client area loses 4 px on each
            // side and becomes 192 x 112, as the first assertion checks.
            var panel = new NCPanel { Bounds = new Rectangle(20, 20, 200, 120), BackColor = Color.LightGreen, BorderWidth = 4, Radius = 12 };
            using (Form form = Show(panel, new Size(240, 160)))
            using (var shot = new Bitmap(200, 120))
            {
                Assert.Equal(new Size(192, 112), panel.ClientSize);
                using (Graphics g = Graphics.FromImage(shot))
                    g.CopyFromScreen(form.PointToScreen(panel.Location), Point.Empty, shot.Size);
                // Row 0 is the dark border line, while row 2 lies in the rest of the 4 px band and
                // must be the back colour. (1, 1) falls in the 12 px rounded corner and must not
                // be the back colour; (100, 60) is the middle of the client area.
                Color line = shot.GetPixel(100, 0), band = shot.GetPixel(100, 2), corner = shot.GetPixel(1, 1), client = shot.GetPixel(100, 60);
                Assert.True(line.R < 100 && line.G < 100, "border " + line);
                Assert.True(Near(client, Color.LightGreen, 8), "client area " + client);
                Assert.True(Near(band, Color.LightGreen, 8), "border band " + band);
                Assert.False(Near(corner, Color.LightGreen, 8), "corner " + corner);
            }
        }

        [Fact]
        public void PushPanelExpandsTheClickedItemAndCollapsesTheOthers()
        {
            var push = new SkinPushPanel { Size = new Size(200, 300) };
            var first = new PushPanelItem { Text = "First" };
            var second = new PushPanelItem { Text = "Second" };
            push.Controls.Add(first);
            push.Controls.Add(second);
            using (Form form = Show(push, new Size(200, 300)))
            {
                PushPanelItem clicked = null;
                push.ItemCaptionClick += (s, e) => clicked = e.Item;
                // Items stack with 24 px captions. Expanding the second item leaves the first
                // one's caption on top, so the second gets y 24 and the remaining 300 - 24 = 276
                // px.
                Mouse(second, "Click", MouseButtons.Left, new Point(50, 10));
                Assert.Same(second, clicked);
                Assert.True(second.IsExpanded);
                Assert.Equal(new Rectangle(0, 24, 200, 276), second.Bounds);
                Mouse(first, "Click", MouseButtons.Left, new Point(50, 10));
                Assert.True(first.IsExpanded);
                Assert.False(second.IsExpanded);
                // Expanding the first item pushes the second down to a bare caption at the bottom,
                // at y 300 - 24 = 276.
                Assert.Equal(new Rectangle(0, 276, 200, 24), second.Bounds);
                // A click below the 24 px caption does not toggle the item. The next click on the
                // caption collapses it, so every item can end up closed.
                Mouse(first, "Click", MouseButtons.Left, new Point(50, 100));
                Assert.True(first.IsExpanded);
                Mouse(first, "Click", MouseButtons.Left, new Point(50, 10));
                Assert.False(first.IsExpanded);
                Assert.Equal(24, first.Height);
                using (Bitmap shot = Shown.Draw(first))
                {
                    Color caption = shot.GetPixel(100, 12);
                    Assert.True(caption.B > caption.R + 30, "caption " + caption);
                    // Somewhere in the caption's left 24 x 24 square there must be a dark pixel,
                    // with R and G both under 90. Each index i is read as pixel (i % 24, i / 24).
                    Assert.Contains(Enumerable.Range(0, 24 * 24).Select(i => shot.GetPixel(i % 24, i / 24)), c => c.R < 90 && c.G < 90);
                }
            }
        }

        [Fact]
        public void ToolStripRendererPaintsAStripAndADropDownInItsColours()
        {
            var renderer = new ProfessionalToolStripRendererEx();
            var strip = new ToolStrip { Renderer = renderer, Dock = DockStyle.None, AutoSize = false, Size = new Size(200, 30) };
            strip.Items.Add(new ToolStripButton("Tool"));
            var menu = new ContextMenuStrip { Renderer = renderer };
            menu.Items.Add("Open");
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Close");
            using (Form form = Show(strip, new Size(200, 30)))
            using (menu)
            {
                using (Bitmap shot = Shown.Draw(strip))
                {
                    // A point near the right end of the strip, clear of its one button, must be
                    // clearly blue, with B exceeding R by more than 60.
                    Color back = shot.GetPixel(180, 15);
                    Assert.True(back.B > back.R + 60, "strip " + back);
                    // The expected dot colour is the table's Base darkened by 0.3 with
                    // ControlPaint.Dark. At least one pixel in the strip's left 8 columns must
                    // match it within 8.
                    Color dot = ControlPaint.Dark(renderer.ColorTable.Base, 0.3f);
                    Assert.Contains(Enumerable.Range(0, 8 * 30).Select(i => shot.GetPixel(i % 8, i / 8)), c => Near(c, dot, 8));
                }
                // laid out and drawn without being shown: a shown drop-down stays Mono's active menu after it is closed
                menu.PerformLayout();
                using (Bitmap shot = Shown.Draw(menu))
                {
                    // Five pixels below the top of the first item row, a point 20 px from the
                    // right edge must show the table's Back colour and x 12 must show TitleColor.
                    Assert.True(Near(shot.GetPixel(menu.Width - 20, menu.Items[0].Bounds.Y + 5), renderer.ColorTable.Back, 8), "drop-down");
                    Assert.True(Near(shot.GetPixel(12, menu.Items[0].Bounds.Y + 5), renderer.ColorTable.TitleColor), "image margin");
                }
                ToolStripItem separator = menu.Items[1];
                using (var shot = new Bitmap(separator.Width, separator.Height))
                using (Graphics g = Graphics.FromImage(shot))
                {
                    g.Clear(Color.White);
                    // DrawSeparator is called directly on a white bitmap the size of the
                    // separator. The middle must match BaseItemSplitter within 30, while x 10 on
                    // the same row stays pure white, so the line does not cover the first columns.
                    renderer.DrawSeparator(new ToolStripSeparatorRenderEventArgs(g, (ToolStripSeparator)separator, false));
                    Color line = shot.GetPixel(separator.Width / 2, separator.Height / 2);
                    Assert.True(Near(line, renderer.ColorTable.BaseItemSplitter, 30), "separator " + line);
                    Assert.Equal(Color.White.ToArgb(), shot.GetPixel(10, separator.Height / 2).ToArgb());
                }
            }
        }

        [Theory]
        [InlineData(0, 80, 50, 10, 50)]
        [InlineData(1, 70, 84, 10, 50)]
        [InlineData(2, 90, 50, 50, 50)]
        public void RollingBarPainterDrawsEachSpinnerFromItsStartAngle(int style, int x, int y, int emptyX, int emptyY)
        {
            using (var bitmap = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Rectangle rect = new Rectangle(0, 0, 100, 100);
                // RenderDefault is given a count of 4 with four colours, red first, so the spoke
                // at the start angle is the red one.
                if (style == 0)
                    RollingBarPainter.RenderDefault(g, rect, Color.Black, 0f, 40, 80, 4, 4f, new[] { Color.Red, Color.Black, Color.Black, Color.Black });
                else if (style == 1)
                    RollingBarPainter.RenderChromeOneQuarter(g, rect, Color.Black, 0f, 80, Color.Red);
                else
                    RollingBarPainter.RenderDiamondRing(g, rect, Color.Black, 0f, 80, Color.Blue, Color.Red);
                // Each data row names a point that the red part must cover at start angle 0 and a
                // point that must stay dark, with R under 40. For RenderDefault, (80, 50) lies 30
                // px right of the centre of the 100 x 100 area, and (10, 50) lies opposite it.
                Color on = bitmap.GetPixel(x, y);
                Assert.True(on.R > 150 && on.G < 80, "spoke " + on);
                Assert.True(bitmap.GetPixel(emptyX, emptyY).R < 40, "back");
                // Asking for 5 with only one colour must throw ArgumentException.
                if (style == 0)
                    Assert.Throws<ArgumentException>(() => RollingBarPainter.RenderDefault(g, rect, Color.Black, 0f, 40, 80, 5, 4f, new[] { Color.Red }));
            }
        }

        [Theory]
        [InlineData(RoundStyle.All, false)]
        [InlineData(RoundStyle.None, true)]
        public void RegionHelperRoundsTheControlsCorners(RoundStyle style, bool square)
        {
            using (var control = new Control { Size = new Size(100, 50) })
            {
                RegionHelper.CreateRegion(control, new Rectangle(0, 0, 100, 50));
                // After both calls, RoundStyle.None leaves Region null. RoundStyle.All cuts the
                // corners (0, 0) and (99, 49) with the 10 px radius, while the middle of the top
                // edge and the centre stay inside.
                RegionHelper.CreateRegion(control, new Rectangle(0, 0, 100, 50), 10, style);
                Assert.Equal(square, control.Region == null);
                if (!square)
                {
                    Assert.False(control.Region.IsVisible(0, 0));
                    Assert.False(control.Region.IsVisible(99, 49));
                    Assert.True(control.Region.IsVisible(50, 0));
                    Assert.True(control.Region.IsVisible(50, 25));
                }
            }
        }
    }
}

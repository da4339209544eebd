/*
 * xUnit creates a new instance of the class for each test and disposes it afterwards, so every
 * test gets a fresh form with three SkinTabPages named Page0 to Page2. Tests set the look and
 * behaviour properties and draw the control with Shown.Draw. They then locate painted parts by
 * colour with Find and press through Tabs.Press, checking selection, closing, menus, sliding and
 * text flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    // SkinTabControl with SkinTabPages on a small window (top left of the Xvfb screen, away from the screen-reading tests' area).
    // The mouse presses go through the control's own OnMouseDown, as the window's WM_LBUTTONDOWN does.
    [Collection("Screen")]
    public class TabControlTests : IDisposable
    {
        class Tabs : SkinTabControl
        {
            /// <summary>
            /// The subclass exists to call the protected OnMouseDown. Press pumps afterwards so
            /// that selection changes and repaints are handled before the test asserts.
            /// </summary>
            public void Press(Point p) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); Pump(); }
        }

        readonly Form form;
        readonly Tabs tabs = new Tabs { Location = new Point(10, 10), Size = new Size(360, 200) };

        public TabControlTests()
        {
            form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(20, 20), ClientSize = new Size(380, 220), ShowInTaskbar = false };
            for (int i = 0; i < 3; i++)
                tabs.TabPages.Add(new SkinTabPage { Text = "Page" + i });
            form.Controls.Add(tabs);
            // The pointer is moved far from the window before it is shown, so no tab is under the
            // pointer when first painted.
            Cursor.Position = new Point(600, 600);
            form.Show();
            Pump();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            Application.DoEvents();
        }

        static void Pump()
        {
            // Runs DoEvents three times without waiting, enough for the messages already queued.
            for (int i = 0; i < 3; i++)
                Application.DoEvents();
        }

        static Bitmap Solid(Color color, int width, int height)
        {
            var bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        // Bounding box of the pixels of one colour inside an area of the control's picture.
        static Rectangle Find(Bitmap bitmap, Color color, Rectangle area)
        {
            // The box starts inverted, and when nothing matches, right stays -1 and Empty is
            // returned. Matches from x 5 to x 16 give Left 5 and Width 12, since the right edge is
            // made exclusive.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            // Clipping the area to the bitmap keeps GetPixel from being called outside it, which
            // would throw.
            area.Intersect(new Rectangle(Point.Empty, bitmap.Size));
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (Near(bitmap.GetPixel(x, y), color))
                    {
                        left = Math.Min(left, x); top = Math.Min(top, y);
                        right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                    }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        static bool Near(Color a, Color b)
        {
            // Unlike the Near in PanelsTests, a difference of exactly 40 already fails.
            return Math.Abs(a.R - b.R) < 40 && Math.Abs(a.G - b.G) < 40 && Math.Abs(a.B - b.B) < 40;
        }

        static Point Center(Rectangle r)
        {
            // Integer division rounds the centre down, so a 12 px box at x 10 has its centre at x
            // 16.
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        // Each tab is painted with the look of its state: from the images (Img) or as a gradient of PageBaseColor (Draw), with its page's icon.
        [Theory]
        [InlineData(DrawStyle.Img)]
        [InlineData(DrawStyle.Draw)]
        public void PaintsTheTabsInTheirDrawStyle(DrawStyle style)
        {
            tabs.DrawType = style;
            tabs.PageNorml = Solid(Color.Blue, 20, 20);
            tabs.PageDown = Solid(Color.Green, 20, 20);
            tabs.PageBaseColor = Color.FromArgb(200, 100, 50);
            ((SkinTabPage)tabs.TabPages[1]).TabItemImage = Solid(Color.Red, 20, 20);
            using (Bitmap picture = Shown.Draw(tabs))
            {
                // Tab 0 is selected by default, so in Img mode its top shows PageDown (green) and
                // tab 1 shows PageNorml (blue). Both samples are taken 8 px in from the tab's
                // right edge and 6 px down.
                Rectangle selected = tabs.GetTabRectClient(0), other = tabs.GetTabRectClient(1);
                Color top = picture.GetPixel(other.Right - 8, other.Y + 6), selectedTop = picture.GetPixel(selected.Right - 8, selected.Y + 6);
                if (style == DrawStyle.Img)
                {
                    Assert.Equal(Color.Blue.ToArgb(), top.ToArgb());
                    Assert.Equal(Color.Green.ToArgb(), selectedTop.ToArgb());
                }
                else
                {
                    // the upper part of a tab is the base colour lightened; the selected tab is darker than the others
                    Assert.True(top.R > 200 && top.R > top.G && top.G > top.B, top.ToString());
                    Assert.True(selectedTop.R < top.R && selectedTop.G < top.G, selectedTop.ToString());
                }
                // Tab 1's red TabItemImage must appear inside its own tab, and no red may show in
                // the selected tab narrowed by 4 px on each side.
                Assert.NotEqual(Rectangle.Empty, Find(picture, Color.Red, other));
                Assert.Equal(Rectangle.Empty, Find(picture, Color.Red, Rectangle.Inflate(selected, -4, 0)));
            }
        }

        // The icon is drawn at ImgSize where PageImagePosition and PageTextAlign put it, moved by ImgTxtOffset.
        [Theory]
        [InlineData(SkinTabControl.ePageImagePosition.Top, ContentAlignment.MiddleCenter)]
        [InlineData(SkinTabControl.ePageImagePosition.Bottom, ContentAlignment.MiddleCenter)]
        [InlineData(SkinTabControl.ePageImagePosition.Left, ContentAlignment.MiddleLeft)]
        [InlineData(SkinTabControl.ePageImagePosition.Right, ContentAlignment.MiddleRight)]
        public void LaysOutTheIconAsSet(SkinTabControl.ePageImagePosition position, ContentAlignment textAlign)
        {
            tabs.ItemSize = new Size(100, 50);
            tabs.PageImagePosition = position;
            tabs.PageTextAlign = textAlign;
            tabs.ImgSize = new Size(12, 12);
            tabs.ImgTxtOffset = new Point(0, 1);
            ((SkinTabPage)tabs.TabPages[1]).TabItemImage = Solid(Color.Red, 24, 24);
            using (Bitmap picture = Shown.Draw(tabs))
            {
                Rectangle tab = tabs.GetTabRectClient(1);
                Rectangle icon = Find(picture, Color.Red, tab);
                Assert.Equal(new Size(12, 12), icon.Size);
                Point c = Center(icon), t = Center(tab);
                // Top and Bottom centre the icon horizontally and put it above or below the tab's
                // middle; Bottom must be more than 1 px below, which allows for the 1 px downward
                // ImgTxtOffset. Left and Right set the icon flush with the tab's edge, with its
                // centre 0 to 2 px below the middle.
                switch (position)
                {
                    case SkinTabControl.ePageImagePosition.Top:
                        Assert.Equal(t.X, c.X);
                        Assert.True(c.Y < t.Y);
                        break;
                    case SkinTabControl.ePageImagePosition.Bottom:
                        Assert.Equal(t.X, c.X);
                        Assert.True(c.Y > t.Y + 1);
                        break;
                    case SkinTabControl.ePageImagePosition.Left:
                        Assert.Equal(tab.X, icon.X);
                        Assert.InRange(c.Y - t.Y, 0, 2);
                        break;
                    default:
                        Assert.Equal(tab.Right, icon.Right);
                        Assert.InRange(c.Y - t.Y, 0, 2);
                        break;
                }
            }
        }

        // A press on a tab selects it, stretched tabs included (their width is shared out after a paint);
        // a SkinTabPage with IsSelectTab false is refused.
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, true)]
        [InlineData(false, false)]
        public void PressOnATabSelectsIt(bool stretch, bool selectable)
        {
            tabs.ItemStretch = stretch;
            ((SkinTabPage)tabs.TabPages[2]).IsSelectTab = selectable;
            tabs.Refresh();
            Pump();
            if (stretch)
            {
                // With stretching, the 360 px width is shared among the three tabs.
                // GetTabRectClient reports 120 px each, with the third at x 240, while
                // ItemSize.Width reads 119.
                Assert.Equal(119, tabs.ItemSize.Width);
                Assert.Equal(240, tabs.GetTabRectClient(2).X);
                Assert.Equal(120, tabs.GetTabRectClient(2).Width);
            }
            tabs.Press(Center(tabs.GetTabRectClient(2)));
            // A refused tab leaves the selection on page 0.
            Assert.Equal(selectable ? 2 : 0, tabs.SelectedIndex);
        }

        // The close button (drawn from PageCloseNormal at CloseRect, right or left in the tab) closes the selected page:
        // TabePageClosing first (a handler can cancel), then the page is removed and TabePageClosed names it.
        [Theory]
        [InlineData(false, true, false)]
        [InlineData(true, true, false)]
        [InlineData(false, false, false)]
        [InlineData(false, true, true)]
        public void CloseButtonClosesTheSelectedPage(bool stretch, bool onRight, bool cancel)
        {
            tabs.PageCloseVisble = true;
            tabs.ItemStretch = stretch;
            tabs.PageCloseLeftToRight = onRight;
            tabs.PageCloseNormal = Solid(Color.Lime, 12, 12);
            tabs.PageCloseHover = Solid(Color.Lime, 12, 12);
            tabs.SelectedIndex = 1;
            Pump();
            TabPage page = tabs.SelectedTab, closingPage = null, closedPage = null;
            // The Closing handler asserts that no Closed event has come yet, which proves the
            // order Closing then Closed. It sets Cancel from the data.
            tabs.TabePageClosing += (s, e) => { Assert.Null(closedPage); closingPage = e.ColseTabPage; e.Cancel = cancel; };
            tabs.TabePageClosed += (s, e) => closedPage = e.ColseTabPage;
            Rectangle button;
            using (Bitmap picture = Shown.Draw(tabs))
                button = Find(picture, Color.Lime, tabs.GetTabRectClient(1));
            Assert.Equal(new Size(12, 12), button.Size);
            Rectangle tab = tabs.GetTabRectClient(1);
            // With onRight, the button must lie wholly in the right half of tab 1; otherwise it
            // must lie wholly in the left half.
            Assert.True(onRight ? button.X > tab.X + tab.Width / 2 : button.Right < tab.X + tab.Width / 2);

            // A press at the middle of the tab but at the button's height must not start closing,
            // so only the button's own rectangle counts.
            tabs.Press(new Point(tab.X + tab.Width / 2, button.Y + 6));
            Assert.Null(closingPage);
            tabs.Press(Center(button));
            Assert.Same(page, closingPage);
            Assert.Same(cancel ? null : page, closedPage);
            // Cancelling keeps all 3 pages and raises no Closed; otherwise 2 pages remain.
            Assert.Equal(cancel ? 3 : 2, tabs.TabCount);
        }

        // The arrow on the selected tab (under the mouse) opens the page's ContextMenuStrip.
        [Fact]
        public void ArrowShowsThePageMenu()
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("item");
            bool opened = false;
            menu.Opened += (s, e) => opened = true;
            tabs.TabPages[0].ContextMenuStrip = menu;
            tabs.PageArrowHover = Solid(Color.Orange, 10, 20);
            tabs.PageArrowDown = Solid(Color.Orange, 10, 20);
            // The pointer is set over tab 0 before drawing, so the hover arrow image, orange and
            // 10 px wide, is painted where Find can locate it.
            Cursor.Position = tabs.PointToScreen(Center(tabs.GetTabRectClient(0)));
            Rectangle arrow;
            using (Bitmap picture = Shown.Draw(tabs))
                arrow = Find(picture, Color.Orange, tabs.GetTabRectClient(0));
            Assert.Equal(10, arrow.Width);
            tabs.Press(Center(arrow));
            // Refresh and pump let the menu open and raise Opened before opened is checked.
            tabs.Refresh();
            Pump();
            Assert.True(opened);
            menu.Close();
            menu.Dispose();
        }

        // With AnimationStart the new page slides in over the old one on a cover in the parent window, which goes when the slide ends.
        [Fact]
        public void SlidesThePagesOnASwitch()
        {
            tabs.AnimationStart = true;
            tabs.TabPages[0].BackColor = Color.Red;
            tabs.TabPages[1].BackColor = Color.Blue;
            Control cover = null;
            bool removed = false, sliding = false;
            // The cover is whichever control the form gains during the switch; ControlRemoved
            // reports when that same control goes.
            form.ControlAdded += (s, e) => cover = e.Control;
            form.ControlRemoved += (s, e) => removed = e.Control == cover;
            tabs.SelectedIndex = 1;
            Assert.NotNull(cover);
            // Polls for up to 3 s. Each frame in which the cover has width is checked for red
            // (page 0) on its left and blue (page 1) on its right, which only a frame from the
            // middle of the slide shows.
            for (DateTime end = DateTime.Now.AddSeconds(3); !removed && DateTime.Now < end; )
            {
                Application.DoEvents();
                if (!removed && cover.Width > 0)
                    using (Bitmap frame = Shown.Draw(cover))
                    {
                        Color left = frame.GetPixel(10, frame.Height / 2), right = frame.GetPixel(frame.Width - 10, frame.Height / 2);
                        sliding |= left.ToArgb() == Color.Red.ToArgb() && right.ToArgb() == Color.Blue.ToArgb();
                    }
            }
            Assert.True(sliding);
            Assert.True(removed);
            Assert.Equal(1, tabs.SelectedIndex);
        }

        // GetTextFormatFlags gives the flags the tab text is drawn with: alignment and right-to-left; none with an ImageList icon beside the text.
        [Theory]
        [InlineData(ContentAlignment.MiddleCenter, false, false, TextFormatFlags.SingleLine | TextFormatFlags.WordBreak | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter)]
        [InlineData(ContentAlignment.BottomRight, false, false, TextFormatFlags.SingleLine | TextFormatFlags.WordBreak | TextFormatFlags.Bottom | TextFormatFlags.Right)]
        [InlineData(ContentAlignment.TopLeft, true, false, TextFormatFlags.SingleLine | TextFormatFlags.WordBreak | TextFormatFlags.Right | TextFormatFlags.RightToLeft)]
        [InlineData(ContentAlignment.MiddleCenter, false, true, TextFormatFlags.Default)]
        public void TextFormatFlagsFollowTheAlignment(ContentAlignment alignment, bool rightToLeft, bool listIcon, TextFormatFlags expected)
        {
            TabPage page = tabs.TabPages[0];
            if (listIcon)
            {
                tabs.ImageList = new ImageList();
                tabs.ImageList.Images.Add(Solid(Color.Red, 16, 16));
                page.ImageIndex = 0;
            }
            // TextFormatFlags.Top and Left are zero, so TopLeft with right-to-left adds only Right
            // and RightToLeft to SingleLine and WordBreak. An ImageList icon on the page gives
            // Default instead.
            Assert.Equal(expected, tabs.GetTextFormatFlags(alignment, rightToLeft, page));
        }

        // A SkinTabPage frames itself in BorderColor; Transparent leaves no frame.
        [Theory]
        [InlineData("Green")]
        [InlineData("Transparent")]
        public void PageDrawsItsBorder(string border)
        {
            var page = (SkinTabPage)tabs.TabPages[0];
            page.BorderColor = Color.FromName(border);
            using (Bitmap picture = Shown.Draw(page))
            {
                // With Transparent there is no frame, so the corners must be the same white as the
                // inside, which is checked at the page's centre.
                Color frame = border == "Green" ? Color.Green : Color.White;
                Assert.Equal(frame.ToArgb(), picture.GetPixel(0, 0).ToArgb());
                Assert.Equal(frame.ToArgb(), picture.GetPixel(page.Width - 1, page.Height - 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), picture.GetPixel(page.Width / 2, page.Height / 2).ToArgb());
            }
        }
    }
}

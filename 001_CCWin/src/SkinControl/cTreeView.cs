using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 用位图重画窗口自带的(非客户区)滚动条:底槽、两端箭头(箭头图朝上/朝左,另一端翻转)和滑块;两条都显示时右下角画 fader。
    /// </summary>
    internal class cTreeView : NativeWindow, IDisposable
    {
        private const int GWL_STYLE = -16;
        private const int WS_HSCROLL = 0x100000;
        private const int WS_VSCROLL = 0x200000;
        private Bitmap hShaft, hArrow, hThumb, vShaft, vArrow, vThumb, fader;

        public cTreeView(IntPtr hWnd, Bitmap hShaft, Bitmap hArrow, Bitmap hThumb, Bitmap vShaft, Bitmap vArrow, Bitmap vThumb, Bitmap fader)
        {
            this.hShaft = hShaft;
            this.hArrow = hArrow;
            this.hThumb = hThumb;
            this.vShaft = vShaft;
            this.vArrow = vArrow;
            this.vThumb = vThumb;
            this.fader = fader;
            base.AssignHandle(hWnd);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_NCPAINT、WM_HSCROLL、WM_VSCROLL、WM_MOUSEWHEEL 之后重画滚动条
            if (m.Msg == WM.NCPAINT || m.Msg == 0x114 || m.Msg == 0x115 || m.Msg == 0x20A)
            {
                this.DrawScrollBars();
            }
        }

        private void DrawScrollBars()
        {
            int style = NativeMethods.GetWindowLong(new HandleRef(this, base.Handle), GWL_STYLE);
            bool h = (style & WS_HSCROLL) != 0;
            bool v = (style & WS_VSCROLL) != 0;
            ScrollableControl control = Control.FromHandle(base.Handle) as ScrollableControl;
            if ((!h && !v) || control == null)
            {
                return;
            }
            RECT windowRect = new RECT();
            NativeMethods.GetWindowRect(base.Handle, ref windowRect);
            Point client = control.PointToScreen(Point.Empty);
            client.Offset(-windowRect.Left, -windowRect.Top);
            Size size = control.ClientSize;
            int vWidth = SystemInformation.VerticalScrollBarWidth;
            int hHeight = SystemInformation.HorizontalScrollBarHeight;
            IntPtr hdc = NativeMethods.GetWindowDC(base.Handle);
            try
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    if (v)
                    {
                        DrawBar(g, new Rectangle(client.X + size.Width, client.Y, vWidth, size.Height), true, this.vShaft, this.vArrow, this.vThumb, control.VerticalScroll);
                    }
                    if (h)
                    {
                        DrawBar(g, new Rectangle(client.X, client.Y + size.Height, size.Width, hHeight), false, this.hShaft, this.hArrow, this.hThumb, control.HorizontalScroll);
                    }
                    if (h && v)
                    {
                        g.DrawImage(this.fader, new Rectangle(client.X + size.Width, client.Y + size.Height, vWidth, hHeight));
                    }
                }
            }
            finally
            {
                NativeMethods.ReleaseDC(base.Handle, hdc);
            }
        }

        private static void DrawBar(Graphics g, Rectangle bar, bool vertical, Bitmap shaft, Bitmap arrow, Bitmap thumb, ScrollProperties scroll)
        {
            int side = vertical ? bar.Width : bar.Height;
            int length = (vertical ? bar.Height : bar.Width) - 2 * side;
            g.DrawImage(shaft, bar);
            using (Bitmap end = (Bitmap)arrow.Clone())
            {
                end.RotateFlip(vertical ? RotateFlipType.RotateNoneFlipY : RotateFlipType.RotateNoneFlipX);
                g.DrawImage(arrow, new Rectangle(bar.Location, new Size(side, side)));
                g.DrawImage(end, vertical ? new Rectangle(bar.X, bar.Bottom - side, side, side) : new Rectangle(bar.Right - side, bar.Y, side, side));
            }
            int range = scroll.Maximum - scroll.Minimum + 1;
            int thumbLength = Math.Min(length, Math.Max(8, length * scroll.LargeChange / Math.Max(1, range)));
            int thumbPos = side + (length - thumbLength) * (scroll.Value - scroll.Minimum) / Math.Max(1, range - scroll.LargeChange);
            g.DrawImage(thumb, vertical ? new Rectangle(bar.X, bar.Y + thumbPos, side, thumbLength) : new Rectangle(bar.X + thumbPos, bar.Y, thumbLength, side));
        }

        public void Dispose()
        {
            base.ReleaseHandle();
        }
    }

    /// <summary>
    /// 滚动条的皮肤图片。原图不在仓库中:都是透明的占位图。
    /// </summary>
    internal static class ScrollBarDrawImage
    {
        internal static Bitmap ScrollHorzShaft { get { return new Bitmap(16, 17); } }
        internal static Bitmap ScrollHorzArrow { get { return new Bitmap(17, 17); } }
        internal static Bitmap ScrollHorzThumb { get { return new Bitmap(16, 17); } }
        internal static Bitmap ScrollVertShaft { get { return new Bitmap(17, 16); } }
        internal static Bitmap ScrollVertArrow { get { return new Bitmap(17, 17); } }
        internal static Bitmap ScrollVertThumb { get { return new Bitmap(17, 16); } }
        internal static Bitmap Fader { get { return new Bitmap(17, 17); } }
    }
}

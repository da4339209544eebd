using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 用图片绘制窗口的原生滚动条:子类化窗口句柄,系统画完非客户区、重绘或滚动之后,
    /// 在滚动条上画滑道、箭头、滑块和两条滚动条之间的角。实例由自身保持到窗口销毁。
    /// </summary>
    internal class ScrollBarHelper : NativeWindow
    {
        private const int WM_PAINT = 0x000F;
        private const int WM_NCDESTROY = 0x0082;
        private const int WM_NCPAINT = 0x0085;
        private const int WM_NCMOUSEMOVE = 0x00A0;
        private const int WM_NCLBUTTONUP = 0x00A2;
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int OBJID_HSCROLL = -6;
        private const int OBJID_VSCROLL = -5;
        private const int STATE_SYSTEM_INVISIBLE = 0x8000;
        private const int STATE_SYSTEM_OFFSCREEN = 0x10000;

        private Image upArrow, downArrow, bottom, track, thumb, rightArrow, leftArrow;
        private GCHandle self;

        public ScrollBarHelper(IntPtr handle, Image upArrow, Image downArrow, Image bottom, Image track, Image thumb, Image rightArrow, Image leftArrow)
        {
            this.upArrow = upArrow;
            this.downArrow = downArrow;
            this.bottom = bottom;
            this.track = track;
            this.thumb = thumb;
            this.rightArrow = rightArrow;
            this.leftArrow = leftArrow;
            self = GCHandle.Alloc(this);
            AssignHandle(handle);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_NCDESTROY:
                    ReleaseHandle();
                    self.Free();
                    break;
                case WM_PAINT:
                case WM_NCPAINT:
                case WM_NCMOUSEMOVE:
                case WM_NCLBUTTONUP:
                case WM_HSCROLL:
                case WM_VSCROLL:
                case WM_MOUSEWHEEL:
                    DrawScrollBars();
                    break;
            }
        }

        private bool GetBar(int id, out SCROLLBARINFO info)
        {
            info = new SCROLLBARINFO();
            info.cbSize = Marshal.SizeOf(typeof(SCROLLBARINFO));
            return NativeMethods.GetScrollBarInfo(Handle, id, ref info) && (info.rgstate[0] & (STATE_SYSTEM_INVISIBLE | STATE_SYSTEM_OFFSCREEN)) == 0;
        }

        private void DrawScrollBars()
        {
            SCROLLBARINFO v, h;
            bool vertical = GetBar(OBJID_VSCROLL, out v);
            bool horizontal = GetBar(OBJID_HSCROLL, out h);
            if (!vertical && !horizontal)
                return;
            RECT window = new RECT();
            NativeMethods.GetWindowRect(Handle, ref window);
            Rectangle vbar = Rectangle.FromLTRB(v.rcScrollBar.Left - window.Left, v.rcScrollBar.Top - window.Top, v.rcScrollBar.Right - window.Left, v.rcScrollBar.Bottom - window.Top);
            Rectangle hbar = Rectangle.FromLTRB(h.rcScrollBar.Left - window.Left, h.rcScrollBar.Top - window.Top, h.rcScrollBar.Right - window.Left, h.rcScrollBar.Bottom - window.Top);
            IntPtr hdc = NativeMethods.GetWindowDC(Handle);
            try
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    if (vertical)
                    {
                        g.DrawImage(track, vbar);
                        g.DrawImage(upArrow, vbar.X, vbar.Y, vbar.Width, v.dxyLineButton);
                        g.DrawImage(downArrow, vbar.X, vbar.Bottom - v.dxyLineButton, vbar.Width, v.dxyLineButton);
                        g.DrawImage(thumb, vbar.X, vbar.Y + v.xyThumbTop, vbar.Width, v.xyThumbBottom - v.xyThumbTop);
                    }
                    if (horizontal)
                    {
                        g.DrawImage(track, hbar);
                        g.DrawImage(leftArrow, hbar.X, hbar.Y, h.dxyLineButton, hbar.Height);
                        g.DrawImage(rightArrow, hbar.Right - h.dxyLineButton, hbar.Y, h.dxyLineButton, hbar.Height);
                        g.DrawImage(thumb, hbar.X + h.xyThumbTop, hbar.Y, h.xyThumbBottom - h.xyThumbTop, hbar.Height);
                    }
                    if (vertical && horizontal)
                        g.DrawImage(bottom, vbar.X, hbar.Y, vbar.Width, hbar.Height);
                }
            }
            finally
            {
                NativeMethods.ReleaseDC(Handle, hdc);
            }
        }
    }
}

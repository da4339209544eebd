using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.Win32;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : TabControl
    {
        internal static void FillGraphicsBackground(object graphics, Color color)
        {
            ((Graphics)graphics).Clear(color);
        }

        internal static void DrawGraphicsImage(object graphics, object image, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit)
        {
            ((Graphics)graphics).DrawImage((Image)image, destRect, srcRect, unit);
        }

        internal static void AddPathLine(object path, int x1, int y1, int x2, int y2)
        {
            ((GraphicsPath)path).AddLine(x1, y1, x2, y2);
        }

        internal static void AddPathArc(object path, int x, int y, int width, int height, float startAngle, float sweepAngle)
        {
            ((GraphicsPath)path).AddArc(x, y, width, height, startAngle, sweepAngle);
        }

        internal static void ClosePathFigure(object path)
        {
            ((GraphicsPath)path).CloseFigure();
        }

        internal static int MaxInt(int a, int b)
        {
            return Math.Max(a, b);
        }

        internal static void EndAnimatorUpdate(object animator, object control)
        {
            ((SkinAnimator)animator).EndUpdate((Control)control);
        }

        private partial class BlankPaintControl : Control
        {
            public BlankPaintControl()
            {
                InitializeBase(this);
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
            }
        }

        private partial class ResourceHolder : NativeWindow, IDisposable
        {
            private SkinTabControl owner;
            private bool eraseBlocked;

            public ResourceHolder(SkinTabControl owner)
            {
                InitializeBase(this);
                this.owner = owner;
                base.AssignHandle(owner.GetNativeHandle());
            }

            private bool IsLeftButtonDown()
            {
                if (SystemInformation.MouseButtonsSwapped)
                {
                    return NativeMethods.GetKeyState(2) < 0;
                }
                return NativeMethods.GetKeyState(1) < 0;
            }

            private void PaintUpDownButtons()
            {
                bool mouseOver = false;
                bool mousePress = this.IsLeftButtonDown();
                bool mouseInUpButton = false;
                CCWin.Win32.Struct.RECT lpRect = new CCWin.Win32.Struct.RECT();
                NativeMethods.GetClientRect(base.Handle, ref lpRect);
                Rectangle clipRect = Rectangle.FromLTRB(lpRect.Top, lpRect.Left, lpRect.Right, lpRect.Bottom);
                CCWin.Win32.NativeMethods.Point point = new CCWin.Win32.NativeMethods.Point();
                NativeMethods.GetCursorPos(ref point);
                NativeMethods.GetWindowRect(base.Handle, ref lpRect);
                mouseOver = NativeMethods.PtInRect(ref lpRect, point);
                point.x -= lpRect.Left;
                point.y -= lpRect.Top;
                mouseInUpButton = point.x < (clipRect.Width / 2);
                using (Graphics graphics = Graphics.FromHwnd(base.Handle))
                {
                    UpDownButtonPaintEventArgs args = new UpDownButtonPaintEventArgs(graphics, clipRect, mouseOver, mousePress, mouseInUpButton);
                    this.owner.OnPaintUpDownButton(args);
                }
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == 15)
                {
                    if (!this.eraseBlocked)
                    {
                        CCWin.Win32.Struct.PAINTSTRUCT ps = new CCWin.Win32.Struct.PAINTSTRUCT();
                        this.eraseBlocked = true;
                        NativeMethods.BeginPaint(m.HWnd, ref ps);
                        this.PaintUpDownButtons();
                        NativeMethods.EndPaint(m.HWnd, ref ps);
                        this.eraseBlocked = false;
                        m.Result = Result.TRUE;
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                }
                else
                {
                    base.WndProc(ref m);
                }
            }

            public void Dispose()
            {
                this.owner = null;
                base.ReleaseHandle();
            }
        }

        public enum ePageImagePosition
        {
            Left,
            Right,
            Top,
            Bottom
        }
    }
}

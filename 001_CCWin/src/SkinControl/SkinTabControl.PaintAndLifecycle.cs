/*
 * OnPaint drives all drawing. For top or bottom tabs with ItemStretch it forces single-row,
 * fixed-size tabs that share the control width, and for left or right tabs it turns ItemStretch
 * off. PaintTabBackground then fills the backgrounds and calls PaintTabItem. An UpDownButtonWindow
 * is created once the scroll-button handle is non-zero, checked at handle creation, control
 * creation, page add and resize, and only while none exists. OnHandleDestroyed disposes that
 * window, and Dispose releases the animator and the tab images.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public partial class SkinTabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TabAlignment alignment = GetTabAlignment(this);
            // The zero-count check guards the division. Example: width 303 and 3 tabs give
            // (303-3)/3 = 100 px per tab.
            if ((alignment == TabAlignment.Top || alignment == TabAlignment.Bottom) && ItemStretch && GetTabCount(this) != 0)
            {
                SetMultiline(this, false);
                SetSizeMode(this, TabSizeMode.Fixed);
                int width = (GetControlWidth(this) - 3) / GetTabCount(this);
                int height = GetItemSize(this).Height;
                Size size = new Size(width, height);
                // ItemSize is assigned only when it differs, so an unchanged size causes no layout
                // change on each paint.
                if (AreSizesDifferent(GetItemSize(this), size))
                {
                    SetItemSize(this, size);
                }
            }
            else if ((alignment == TabAlignment.Left || alignment == TabAlignment.Right) && ItemStretch)
            {
                // Stretching applies only to horizontal strips, so the flag is turned off for
                // vertical tabs.
                ItemStretch = false;
            }
            PaintTabBackground(e);
            if (!IsInDesignMode(this))
            {
                CollectGarbage();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (IsHandleNotEqual(GetUpDownHandle(), IntPtr.Zero) && upDownButtonWindow == null)
            {
                upDownButtonWindow = new UpDownButtonWindow(this);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (IsHandleNotEqual(GetUpDownHandle(), IntPtr.Zero) && upDownButtonWindow == null)
            {
                upDownButtonWindow = new UpDownButtonWindow(this);
            }
            // These subscriptions let the scroll-button window be created when pages are added or
            // the size changes after creation.
            AddSizeChangedHandler(this, new EventHandler(OnLayoutChanged));
            AddControlAddedHandler(this, new ControlEventHandler(OnControlAdded));
        }

        private void OnControlAdded(object sender, ControlEventArgs e)
        {
            if (IsHandleNotEqual(GetUpDownHandle(), IntPtr.Zero) && upDownButtonWindow == null)
            {
                upDownButtonWindow = new UpDownButtonWindow(this);
            }
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            if (IsHandleNotEqual(GetUpDownHandle(), IntPtr.Zero) && upDownButtonWindow == null)
            {
                upDownButtonWindow = new UpDownButtonWindow(this);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            // Nulling the field lets the next handle creation, or any of the other checks, build a
            // fresh window.
            if (upDownButtonWindow != null)
            {
                DisposeHost(upDownButtonWindow);
                upDownButtonWindow = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Managed resources are released only on an explicit dispose, after the base control
            // has been disposed.
            if (!disposing)
            {
                return;
            }
            if (GetAnimator() != null)
            {
                DisposeComponent(GetAnimator());
                SetAnimator(null);
            }
            // Each state image is treated as owned by the control and disposed with it.
            if (!IsNullObject(PageNorml))
            {
                DisposeImage(PageNorml);
            }
            if (!IsNullObject(PageHover))
            {
                DisposeImage(PageHover);
            }
            if (!IsNullObject(PageDown))
            {
                DisposeImage(PageDown);
            }
            if (!IsNullObject(PageCloseHover))
            {
                DisposeImage(PageCloseHover);
            }
            if (!IsNullObject(PageCloseNormal))
            {
                DisposeImage(PageCloseNormal);
            }
        }

        /// <summary>
        /// 开启双缓冲问题
        /// </summary>
        private void SetTabStyles()
        {
            // UserPaint with AllPaintingInWmPaint makes OnPaint draw everything, and the
            // double-buffer styles render it off screen first.
            SetControlStyle(this, System.Windows.Forms.ControlStyles.UserPaint
            | System.Windows.Forms.ControlStyles.ResizeRedraw
            | System.Windows.Forms.ControlStyles.SupportsTransparentBackColor
            | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint
            | System.Windows.Forms.ControlStyles.DoubleBuffer
            | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            RefreshControlStyles(this);
        }

        private System.IntPtr FindUpDownHandle()
        {
            // Looks up the first child window of this control's handle whose class name is the
            // string returned by GetString; FindWindowEx returns zero when there is no such child.
            return CCWin.Win32.NativeMethods.FindWindowEx(GetControlHandle(this), System.IntPtr.Zero, (string)GetString(15032), null);
        }

        /// <summary>
        /// 画背景
        /// </summary>
        /// <param name="e"></param>
        private void PaintTabBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // Smoothing and interpolation are set on the paint graphics before the fills, so
            // PaintTabItem draws with them too.
            System.Drawing.Graphics graphics = (System.Drawing.Graphics)GetPaintGraphics(e);
            SetSmoothingMode(graphics, System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
            SetInterpolationMode(graphics, System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear);
            PaintTabHeaderBackground(graphics);
            PaintTabItem(e);
        }

        /// <summary>
        /// 画主体
        /// </summary>
        /// <param name="graphics"></param>
        private void PaintTabHeaderBackground(System.Drawing.Graphics graphics)
        {
            // The header area is the client rectangle minus the display rectangle, on the tab
            // side. Example: top tabs with a 300x200 client and a display height of 170 give
            // (0,0,300,30).
            System.Drawing.Rectangle rect;
            switch (GetTabAlignment(this))
            {
                case System.Windows.Forms.TabAlignment.Top:
                    rect = new System.Drawing.Rectangle(0, 0, GetClientRectangle(this).Width, GetClientRectangle(this).Height - GetDisplayRectangle2(this).Height);
                    break;
                case System.Windows.Forms.TabAlignment.Bottom:
                    rect = new System.Drawing.Rectangle(0, GetDisplayRectangle2(this).Height, GetClientRectangle(this).Width, GetClientRectangle(this).Height - GetDisplayRectangle2(this).Height);
                    break;
                case System.Windows.Forms.TabAlignment.Left:
                    rect = new System.Drawing.Rectangle(0, 0, GetClientRectangle(this).Width - GetDisplayRectangle2(this).Width, GetClientRectangle(this).Height);
                    break;
                case System.Windows.Forms.TabAlignment.Right:
                    rect = new System.Drawing.Rectangle(GetDisplayRectangle2(this).Width, 0, GetClientRectangle(this).Width - GetDisplayRectangle2(this).Width, GetClientRectangle(this).Height);
                    break;
                default:
                    rect = new System.Drawing.Rectangle(0, 0, 0, 0);
                    break;
            }
            // A disabled control uses the system control color; the whole client area is filled
            // first, then the header area with the same brush.
            System.Drawing.Color color = IsControlEnabled(this) ? controlBackColor : GetControlColor();
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color))
            {
                FillRectangleWithBrush(graphics, brush, GetClientRectangle(this));
                FillRectangleWithBrush(graphics, brush, rect);
            }
        }
    }
}

/*
 * A panel that draws its own non-client frame. WndProc shrinks the client area by BorderWidth on
 * each side when the frame size is calculated. After both client and non-client painting, it draws
 * the frame into an off-screen buffer clipped to a rounded path, then copies it to the window DC
 * with the client area excluded. The frame and the client background lay out BackgroundImage over
 * the whole window, so the two parts line up. Where the control is transparent, pixels are taken
 * from the parent by asking it to paint into a buffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Struct;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [DesignTimeVisible(false)]
    [Browsable(false)]
    [ToolboxItem(false)]
    public class NCPanel : Panel
    {
        public NCPanel()
        {
            // Double-buffered user painting with a full repaint on every resize, so the rounded
            // frame is redrawn whenever the size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Scrolling is on by default; the AutoScroll override below only hides the property
            // from the designer and passes values through.
            base.AutoScroll = true;
        }

        /// <summary>
        /// Created lazily by the getter, which also recreates it after null is assigned, so
        /// ColorTable never returns null.
        /// </summary>
        private PanelColorTable colorTable;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PanelColorTable ColorTable
        {
            get
            {
                if (colorTable == null)
                {
                    colorTable = new PanelColorTable();
                }
                return colorTable; 
            }

            set
            {
                colorTable = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Corner radius of the frame path; values below 2 are stored as 2, so setting 0 yields 2.
        /// </summary>
        private int radius = 6;

        [DefaultValue(6)]
        public int Radius
        {
            get { return radius; }
            set
            {
                if (value != radius)
                {
                    radius = value<2?2:value;
                    Redraw();
                }
            }
        }

        /// <summary>
        /// Which corners CreatePath rounds; both the fill clip and the outline in WmNcPaint use it.
        /// </summary>
        private CCWin.SkinClass.RoundStyle roundStyle = CCWin.SkinClass.RoundStyle.All;
        [DefaultValue(typeof(CCWin.SkinClass.RoundStyle),"15")]
        public CCWin.SkinClass.RoundStyle RoundStyle
        {
            get { return roundStyle; }
            set {

                if (value != roundStyle)
                {
                    roundStyle = value;
                    Redraw();
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new BorderStyle BorderStyle
        {
            // The setter discards every value, so the getter always reports whatever the base
            // panel holds.
            get { return base.BorderStyle; }
            set
            {//不要设置base.BorderStyle=BorderStyle.None,因为base.BorderStyle=BorderStyle.None会隐藏滚动条
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override bool AutoScroll
        {
            get { return base.AutoScroll; }
            set { base.AutoScroll = value; }
        }

        /// <summary>
        /// Thickness in pixels of the frame on each side, at least 1. With 3 on a 100x80 panel,
        /// WmNcCalcSize leaves a 94x74 client area.
        /// </summary>
        private int borderWidth = 2;

        [DefaultValue(2)]
        public int BorderWidth
        {
            get { return borderWidth; }
            set { 
                if (borderWidth != value)
                {
                    borderWidth = value < 1 ? 1 : value;
                    // The width is stored before ChangeFrame, so a frame recalculation triggered
                    // afterwards reads the new value.
                    ChangeFrame();
                } 
            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // The frame is repainted after the base client paint, so a client repaint does not
                // leave the border stale.
                case WM.PAINT:
                    base.WndProc(ref m);
                    this.WmNcPaint(ref m);
                    return;
                // The client rectangle is shrunk before the base handler runs.
                case WM.NCCALCSIZE:
                    this.WmNcCalcSize(ref m);
                    base.WndProc(ref m);
                    return;
                case WM.NCHITTEST:
                    base.WndProc(ref m);
                    return;
                case WM.NCPAINT:
                    base.WndProc(ref m);
                    this.WmNcPaint(ref m);
                    return;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.BackgroundImage != null)
            {
                Graphics g = e.Graphics;
                // rect spans the whole window, not just the client area, so the image is laid out
                // exactly as WmNcPaint lays it out for the frame.
                Rectangle rect = new Rectangle(Point.Empty, this.Size);
                Rectangle clientRectangle = this.ClientRectangle;
                WINDOWINFO windowInfo = GetWindowInfo();
                // Client origin within the window, e.g. (2,2) for BorderWidth 2; copying the
                // buffer from there makes the client show its matching part of the image.
                Point offset = new Point(windowInfo.rcClient.Left - windowInfo.rcWindow.Left, windowInfo.rcClient.Top - windowInfo.rcWindow.Top);
                IntPtr hDC = g.GetHdc();
                try
                {
                    using (ImageDc dc = new ImageDc(rect.Width, rect.Height))
                    {
                        using (Graphics imageGraphics = Graphics.FromHdc(dc.Hdc))
                        {
                            ControlPaintEx.DrawBackgroundImage(imageGraphics, BackgroundImage, this.BackColor, this.BackgroundImageLayout, rect, rect);
                        }
                        NativeMethods.BitBlt(hDC, clientRectangle.X, clientRectangle.Y, clientRectangle.Width, clientRectangle.Height, dc.Hdc, offset.X, offset.Y, 0x00CC0020);
                    }
                }
                catch
                { }
                finally
                {
                    g.ReleaseHdc(hDC);
                }
            }
            else if (this.BackColor == Color.Transparent)
            {
                Graphics g = e.Graphics;
                IntPtr hDC = g.GetHdc();
                try
                {
                    WINDOWINFO windowInfo = this.GetWindowInfo();
                    Point offset = new Point(windowInfo.rcClient.Left - windowInfo.rcWindow.Left, windowInfo.rcClient.Top - windowInfo.rcWindow.Top);
                    // Adding Location turns the client origin into a position in the parent's
                    // client coordinates, e.g. Location (10,20) and client offset (2,2) give
                    // (12,22).
                    offset = Point.Add(offset, (Size)this.Location);
                    DrawTransparentBackground(hDC, this.ClientRectangle, offset);
                }
                catch { }
                finally
                {
                    g.ReleaseHdc(hDC);
                }
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }

        /// <summary>
        /// cbSize must be set to the structure size before GetWindowInfo fills it in.
        /// </summary>
        internal WINDOWINFO GetWindowInfo()
        {
            WINDOWINFO windowInfo = new WINDOWINFO();
            windowInfo.cbSize = (uint)Marshal.SizeOf(windowInfo);
            NativeMethods.GetWindowInfo(this.Handle, ref windowInfo);
            return windowInfo;
        }

        /// <summary>
        /// Handles both forms of the message: with nonzero WParam, LParam holds NCCALCSIZE_PARAMS
        /// whose first rectangle is the proposed client area; otherwise it holds a single RECT.
        /// Either way each edge moves inward by BorderWidth and the structure is written back to
        /// the same pointer.
        /// </summary>
        protected virtual void WmNcCalcSize(ref Message m)
        {
            NCCALCSIZE_PARAMS ncsize;
            RECT rect;
            if (m.WParam != IntPtr.Zero)
            {
                ncsize = (NCCALCSIZE_PARAMS)m.GetLParam(typeof(NCCALCSIZE_PARAMS));
                ncsize.rgrc0.Top = ncsize.rgrc0.Top + BorderWidth;
                ncsize.rgrc0.Left = ncsize.rgrc0.Left + BorderWidth;
                ncsize.rgrc0.Bottom = ncsize.rgrc0.Bottom - BorderWidth;
                ncsize.rgrc0.Right = ncsize.rgrc0.Right - BorderWidth;
                // Marshal the NCCALCSIZE_PARAMS back to LParam
                Marshal.StructureToPtr(ncsize, m.LParam, false);
            }
            else
            {
                rect = (RECT)m.GetLParam(typeof(RECT));
                rect.Top = rect.Top + BorderWidth;
                rect.Left = rect.Left + BorderWidth;
                rect.Bottom = rect.Bottom - BorderWidth;
                rect.Right = rect.Right - BorderWidth;
                // Marshal the RECT back to LParam
                Marshal.StructureToPtr(rect, m.LParam, true);
            }

            m.Result = Result.FALSE;
        }

        /// <summary>
        /// Returns without drawing if no window DC is obtained; otherwise the DC is released in
        /// finally whatever happens while painting.
        /// </summary>
        protected virtual void WmNcPaint(ref Message m)
        {
            IntPtr hDC = NativeMethods.GetWindowDC(m.HWnd);
            if (hDC == IntPtr.Zero)
            {
                return;
            }
            try
            {

                Rectangle rect = new Rectangle(Point.Empty, this.Size);
                // Keeps the client size but places it at (BorderWidth, BorderWidth), the client
                // area's position inside the window.
                Rectangle bodyRect = this.ClientRectangle;
                bodyRect.X = BorderWidth;
                bodyRect.Y = BorderWidth;
                using (ImageDc dc = new ImageDc(Width, Height))
                {
                    // The client area is excluded in the buffer so only frame pixels receive the
                    // parent backdrop.
                    NativeMethods.ExcludeClipRect(dc.Hdc, bodyRect.Left, bodyRect.Top, bodyRect.Right, bodyRect.Bottom);
                    // Fills the buffer with the parent's pixels behind the control, so anything
                    // outside the rounded path shows the parent.
                    DrawTransparentBackground(dc.Hdc, rect, Location);
                    //绘制窗体背景
                    using (Graphics g = Graphics.FromHdc(dc.Hdc))
                    {
                        using (GraphicsPath graphPath = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
                        {
                            // The fill is clipped to the rounded path minus the client area;
                            // corners outside the path keep the parent pixels.
                            g.SetClip(graphPath);
                        }
                        g.ExcludeClip(bodyRect);
                        //绘制背景颜色及背景图片
                        if (this.BackgroundImage != null)
                        {
                            ControlPaintEx.DrawBackgroundImage(g, this.BackgroundImage, this.BackColor, this.BackgroundImageLayout, rect, rect);
                        }
                        else if (this.BackColor != Color.Transparent)
                        {
                            using (Brush brush = new SolidBrush(this.BackColor))
                            {
                                g.FillRectangle(brush, rect);
                            }
                        }
                        // The clip is reset so the outline is drawn along the full path.
                        g.ResetClip();

                        //绘制边框
                        using (GraphicsPath graphPath = GraphicsPathHelper.CreatePath(rect, radius, roundStyle, true))
                        {
                            using (SmoothingModeGraphics smoothingModeGraphics = new SmoothingModeGraphics(g))
                            {
                                g.DrawPath(Pens.Black, graphPath);
                            }
                        }

                    }
                    // The client area is also excluded on the window DC, so copying the whole
                    // buffer leaves the client content as painted.
                    NativeMethods.ExcludeClipRect(hDC, bodyRect.Left, bodyRect.Top, bodyRect.Right, bodyRect.Bottom);
                    NativeMethods.BitBlt(hDC, rect.X, rect.Y, rect.Width, rect.Height, dc.Hdc, 0, 0, 0x00CC0020);
                }
            }
            catch
            { }
            finally
            {
                NativeMethods.ReleaseDC(m.HWnd, hDC);
            }

        }

        /// <summary>
        /// Calls SetWindowPos on the control's own handle with zero position and size and fixed
        /// flags; BorderWidth calls it after storing a new width.
        /// </summary>
        protected void ChangeFrame()
        {
            NativeMethods.SetWindowPos(
                this.Handle,
                IntPtr.Zero,
                0,
                0,
                0,
                0,
                0x0027u
                );

        }

        /// <summary>
        /// Requests a redraw of the whole window, since no rectangle or region is passed; Radius
        /// and RoundStyle use it so the frame is repainted with its new shape.
        /// </summary>
        protected void Redraw()
        {
            NativeMethods.RedrawWindow(this.Handle, IntPtr.Zero, IntPtr.Zero, 0x0542);
        }

        //产生背景图位图
        protected void DrawTransparentBackground(IntPtr hDC, Rectangle bounds, Point offset)
        {
            // Draws nothing when there is no usable parent window, leaving the destination
            // unchanged.
            if (this.Parent == null || this.Parent.IsDisposed == true || this.Parent.IsHandleCreated == false)
            {
                return;
            }

            Size pSize = this.Parent.ClientSize;
            // The buffer is sized to the parent's client area, so offset must be in parent client
            // coordinates.
            ImageDc imageDc = new ImageDc(pSize.Width, pSize.Height);
            try
            {
                // The parent erases and paints into the buffer DC passed as wParam, rendering its
                // background and content there.
                NativeMethods.SendMessage(this.Parent.Handle, WM.ERASEBKGND, imageDc.Hdc, 0);
                NativeMethods.SendMessage(this.Parent.Handle, WM.PAINT, imageDc.Hdc, 0);
                // Copies the region of bounds' size starting at offset in the parent image to
                // bounds in the destination.
                NativeMethods.BitBlt(hDC, bounds.X, bounds.Y, bounds.Width, bounds.Height, imageDc.Hdc, offset.X, offset.Y, 0x00CC0020);
            }
            finally
            {
                imageDc.Dispose();
            }
        }
    }
}

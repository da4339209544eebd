/*
 * Draws a soft drop shadow around a TalteNiaMain form by keeping a separate borderless,
 * taskbar-less layered window wrapped around it, ShadowWidth pixels larger on every side. The
 * constructor copies the main form's placement, subscribes to its location, size and visibility
 * events, and renders once. SetBits is the single render path: it resizes this window, paints a
 * shadow bitmap (a supplied image, a straight-edged frame, or gradient edges and corners), then
 * pushes that bitmap to the screen through UpdateLayeredWindow. Moving the main form only moves
 * this window, while resizing it triggers a full repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using System.Collections.Generic;
using System.Drawing.Imaging;

namespace CCWin
{
    /// <summary>
    /// Shadow window that belongs to one TalteNiaMain for its whole life and reads its shadow
    /// settings from it on every repaint.
    /// </summary>
    public class TalteNiaForm : Form
    {

        /// <summary>
        /// Native bitmap handles collected by the helper during SetBits; the list is handed back to
        /// the helper when this form is disposed.
        /// </summary>
        private List<IntPtr> bitmaps = new List<IntPtr>();
        //这个窗体，作为TalteNiaMain的主体走
        private TalteNiaMain mySkinForm;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Layout example: a 300x200 main form at (100,50) with ShadowWidth 10 gives a shadow
        /// window at (90,40) sized 320x220.
        /// </summary>
        public TalteNiaForm(TalteNiaMain main)
        {
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();

            mySkinForm = main;
            ShadowColors = new Color[] { Color.FromArgb(60, Color.Black), Color.Transparent };
            CornerColors = new Color[] { Color.FromArgb(155, Color.Black), Color.Transparent };
            this.Icon = mySkinForm.Icon;
            this.ShowIcon = mySkinForm.ShowIcon;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new System.Drawing.Point(mySkinForm.Location.X - mySkinForm.ShadowWidth, mySkinForm.Location.Y - mySkinForm.ShadowWidth);
            this.Width = mySkinForm.Width + mySkinForm.ShadowWidth * 2;
            this.Height = mySkinForm.Height + mySkinForm.ShadowWidth * 2;
            mySkinForm.LocationChanged += new EventHandler(mySkinForm_LocationChanged);
            mySkinForm.SizeChanged += new EventHandler(mySkinForm_SizeChanged);
            // The shadow window takes over the main form's TopMost flag, and the main form is then
            // brought to the front.
            this.TopMost = mySkinForm.TopMost;
            mySkinForm.TopMost = false;
            mySkinForm.BringToFront();
            this.ShowInTaskbar = false;
            mySkinForm.VisibleChanged += new EventHandler(main_VisibleChanged);
            // SetBits runs before SetLayeredStyle, so the first UpdateLayeredWindow call relies on
            // the style added in CreateParams.
            SetBits();
            SetLayeredStyle();
            this.Disposed += new EventHandler(TalteNiaForm_Disposed);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(259, 271);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "";
            this.Text = "";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Visibility follows the main form only while its Shadow option is on; otherwise this
        /// window's visibility is left as it is.
        /// </summary>
        void main_VisibleChanged(object sender, EventArgs e)
        {
            if (mySkinForm.Shadow)
            {
                this.Visible = mySkinForm.Visible;
            }

        }
        /// <summary>
        /// A size change needs a full repaint because every shadow geometry depends on the window
        /// size.
        /// </summary>
        void mySkinForm_SizeChanged(object sender, EventArgs e)
        {
            SetBits();
        }

        /// <summary>
        /// A move keeps the ShadowWidth offset, and the already uploaded bitmap is reused without
        /// redrawing.
        /// </summary>
        void mySkinForm_LocationChanged(object sender, EventArgs e)
        {
            this.Location = new System.Drawing.Point(mySkinForm.Left - mySkinForm.ShadowWidth, mySkinForm.Top - mySkinForm.ShadowWidth);
        }

        /// <summary>
        /// Releases the native bitmaps gathered by SetBits once the form itself is gone.
        /// </summary>
        void TalteNiaForm_Disposed(object sender, EventArgs e)
        {
            CommonHelperMelmeza.DisposeObject(bitmaps);
        }

        /// <summary>
        /// Closing also disposes the form, which in turn fires the Disposed handler above.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Dispose();
        }

        /// <summary>
        /// Overwrites the extended window style (index -20) with a fixed value rather than OR-ing
        /// it into the current one.
        /// </summary>
        private void SetLayeredStyle()
        {
            NativeMethods.SetWindowLong(this.Handle, -20, 0x80020);
        }

        /// <summary>
        /// Builds the shadow from four gradient edge bands plus four corner pieces, drawing the
        /// edges first so that the corners paint over their ends.
        /// </summary>
        private void DrawShadow(Graphics g)
        {
            ShadowColors[0] = Color.FromArgb(60, mySkinForm.ShadowColor);
            int shadowWidth = mySkinForm.ShadowWidth;
            int alpha;
            // Corner opacity depends on shadow width; for example ShadowWidth 10 falls in the <=15
            // band and gives alpha 155, and widths above 100 go back to 180.
            if (shadowWidth <= 4)
                alpha = 180;
            else if (shadowWidth <= 15)
                alpha = 155;
            else if (shadowWidth <= 50)
                alpha = 140;
            else if (shadowWidth <= 100)
                alpha = 135;
            else
                alpha = 180;
            CornerColors[0] = Color.FromArgb(alpha, mySkinForm.ShadowColor);
            // Each corner square covers the shadow band plus the main form's corner radius; with
            // ShadowWidth 10, Radius 5 and a 320x220 window the corners are 15x15, the side bands
            // are 10x190 and the top and bottom bands are 290x10.
            Size cornerSize = new Size(mySkinForm.ShadowWidth + mySkinForm.Radius, mySkinForm.ShadowWidth + mySkinForm.Radius);
            Size verticalEdgeSize = new Size(mySkinForm.ShadowWidth, this.Size.Height - cornerSize.Height * 2);
            Size horizontalEdgeSize = new Size(this.Size.Width - cornerSize.Width * 2, mySkinForm.ShadowWidth);
            DrawLines(g, cornerSize, verticalEdgeSize, horizontalEdgeSize);
            DrawCorners(g, cornerSize);
        }

        /// <summary>
        /// Fills one quarter-ring per corner with a path gradient so the shadow curves around the
        /// main form's rounded corners.
        /// </summary>
        private void DrawCorners(Graphics g, Size cornerSize)
        {
            Action<int> draw = (i) =>
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    Size arcSize = new Size(cornerSize.Width * 2, cornerSize.Height * 2);
                    Size innerArcSize = new Size(mySkinForm.Radius * 2, mySkinForm.Radius * 2);

                    Point arcLocation;
                    Point point1, point2;
                    PointF centerPoint;
                    float fAngle;
                    Rectangle arcRect;
                    switch (i)
                    {
                        // Case 1 is the top-left corner, 3 top-right, 7 bottom-left, and any other
                        // value (9 is passed) bottom-right; fAngle is the start angle of the outer
                        // quarter arc.
                        case 1:
                            {
                                arcLocation = new Point(0, 0);
                                fAngle = 180;
                                centerPoint = new PointF(arcSize.Width - innerArcSize.Width * 0.5f, arcSize.Height - innerArcSize.Height * 0.5f);
                                point1 = new Point(cornerSize.Width, mySkinForm.ShadowWidth);
                                point2 = new Point(mySkinForm.ShadowWidth, cornerSize.Height);
                                break;
                            }
                        case 3:
                            {
                                arcLocation = new Point(Width - arcSize.Width, 0);
                                fAngle = 270;
                                centerPoint = new PointF(arcLocation.X + innerArcSize.Width * 0.5f, arcSize.Height - innerArcSize.Height * 0.5f);
                                point1 = new Point(Width - mySkinForm.ShadowWidth, cornerSize.Height);
                                point2 = new Point(Width - cornerSize.Width, mySkinForm.ShadowWidth);
                                break;
                            }
                        case 7:
                            {
                                arcLocation = new Point(0, Height - arcSize.Height);
                                fAngle = 90;
                                centerPoint = new PointF(arcSize.Width - innerArcSize.Width * 0.5f, arcLocation.Y + innerArcSize.Height * 0.5f);
                                point1 = new Point(mySkinForm.ShadowWidth, Height - cornerSize.Height);
                                point2 = new Point(cornerSize.Width, Height - mySkinForm.ShadowWidth);
                                break;
                            }
                        default:
                            {
                                arcLocation = new Point(Width - arcSize.Width, Height - arcSize.Height);
                                fAngle = 0;
                                centerPoint = new PointF(arcLocation.X + innerArcSize.Width * 0.5f, arcLocation.Y + innerArcSize.Height * 0.5f);
                                point1 = new Point(Width - cornerSize.Width, Height - mySkinForm.ShadowWidth);
                                point2 = new Point(Width - mySkinForm.ShadowWidth, Height - cornerSize.Height);
                                break;
                            }
                    }
                    arcRect = new Rectangle(arcLocation, arcSize);
                    // The inner arc rectangle sits centered inside the outer one, so both arcs
                    // share one center.
                    Point innerPoint = new Point(arcLocation.X + (arcSize.Width - innerArcSize.Width) / 2, arcLocation.Y + (arcSize.Height - innerArcSize.Height) / 2);
                    Rectangle innerArcRect = new Rectangle(innerPoint, innerArcSize);
                    path.AddArc(arcRect, fAngle, 90);
                    // With a radius of 3 or less the inner arc is too small, so a straight line
                    // from point1 to point2 closes the shape instead of a reversed inner arc.
                    if (mySkinForm.Radius > 3)
                    {
                        path.AddArc(innerArcRect, fAngle + 90, -90);
                    }
                    else
                    {
                        path.AddLine(point1, point2);
                    }

                    // In InterpolationColors, position 0 is the path outline and 1 is CenterPoint,
                    // so the corner is transparent at its outline and reaches CornerColors[0]
                    // toward the arc center.
                    using (PathGradientBrush pathBrush = new PathGradientBrush(path))
                    {
                        Color[] colors = new Color[2];
                        float[] positions = new float[2];
                        ColorBlend blend = new ColorBlend();
                        colors[0] = CornerColors[1];
                        colors[1] = CornerColors[0];
                        positions[0] = 0.0f;
                        positions[1] = 1.0f;
                        blend.Colors = colors;
                        blend.Positions = positions;
                        pathBrush.InterpolationColors = blend;
                        pathBrush.CenterPoint = centerPoint;
                        g.FillPath(pathBrush, path);
                    }
                }
            };
            draw(1);
            draw(3);
            draw(7);
            draw(9);
        }

        /// <summary>
        /// Each band's gradient runs from transparent on the outer screen edge to ShadowColors[0]
        /// next to the main form; the right and bottom brushes swap the colors because their inner
        /// side comes first along the gradient axis.
        /// </summary>
        private void DrawLines(Graphics g, Size cornerSize, Size verticalEdgeSize, Size horizontalEdgeSize)
        {
            Rectangle topRect = new Rectangle(new Point(cornerSize.Width, 0), horizontalEdgeSize);
            Rectangle leftRect = new Rectangle(new Point(0, cornerSize.Width), verticalEdgeSize);
            Rectangle rightRect = new Rectangle(new Point(this.Size.Width - mySkinForm.ShadowWidth, cornerSize.Width), verticalEdgeSize);
            Rectangle bottomRect = new Rectangle(new Point(cornerSize.Width, this.Size.Height - mySkinForm.ShadowWidth), horizontalEdgeSize);
            using (LinearGradientBrush topBrush = new LinearGradientBrush(topRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Vertical))
            using (LinearGradientBrush leftBrush = new LinearGradientBrush(leftRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Horizontal))
            using (LinearGradientBrush rightBrush = new LinearGradientBrush(rightRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Horizontal))
            using (LinearGradientBrush bottomBrush = new LinearGradientBrush(bottomRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Vertical))
            {
                g.FillRectangle(topBrush, topRect);
                g.FillRectangle(leftBrush, leftRect);
                g.FillRectangle(rightBrush, rightRect);
                g.FillRectangle(bottomBrush, bottomRect);
            }
        }

        /// <summary>
        /// Adds an extended style flag when the handle is created, before SetLayeredStyle runs.
        /// </summary>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x80000;
                return createParams;
            }
        }

        public class CommonClass
        {
            /// <summary>
            /// Reads the form's window style (index -16), ORs in two fixed flags and writes the
            /// result back.
            /// </summary>
            public static void SetTaskMenu(Form form)
            {
                int oldStyle = NativeMethods.GetWindowLong(new HandleRef(form, form.Handle), -16);
                NativeMethods.SetWindowLong(new HandleRef(form, form.Handle), -16, oldStyle | 0x80000 | 0x20000);
            }
        }

        private Bitmap SetRoundedRectBitMap()
        {
            return (Bitmap)SetRoundedRectBitMap(mySkinForm.ShadowColor, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height));
        }

        /// <summary>
        /// Produces the straight-edged shadow used when IsShadowStraight is set, as a 32bpp ARGB
        /// bitmap the size of rec.
        /// </summary>
        private System.Drawing.Image SetRoundedRectBitMap(Color clr, Rectangle rec)
        {
            System.Drawing.Rectangle tar;
            Bitmap canvas;
            Graphics g;
            tar = rec;
            // One pixel outside the main form's area: with ShadowWidth 10 this rectangle starts at
            // (9,9) and is one pixel larger than the main form in each direction.
            Rectangle innerRect = new Rectangle(mySkinForm.ShadowWidth - 1, mySkinForm.ShadowWidth - 1, mySkinForm.Width + 1, mySkinForm.Height + 1);
            canvas = new Bitmap(tar.Width, tar.Height, PixelFormat.Format32bppArgb);
            g = Graphics.FromImage(canvas);
            // A pen is centered on the rectangle edge, so about half of its ShadowWidth*2-2 width
            // falls outside the bitmap and is clipped; with ShadowWidth 10 about 9 pixels of faint
            // alpha-30 fill remain inside.
            using (Pen pen = new Pen(Color.FromArgb(30, clr), mySkinForm.ShadowWidth * 2 - 2))
            {
                g.DrawRectangle(pen, tar);
            }
            // A 1-pixel alpha-60 outline drawn just around the main form.
            using (Pen pen = new Pen(Color.FromArgb(60, clr)))
            {
                g.DrawRectangle(pen, innerRect);
            }
            g.Flush();
            g.Dispose();
            return canvas;
        }
        /// <summary>
        /// 在GDI上实现半透明的圆角矩形
        /// </summary>
        public void SetBits()
        {
            Bitmap canvas;
            Graphics g;
            Rectangle tar;
            IntPtr screenDc = IntPtr.Zero, hBitMap = IntPtr.Zero, memdc = IntPtr.Zero;
            IntPtr oldBits = IntPtr.Zero;
            // Skips rendering once disposed; every later step needs a live window handle.
            if (this.IsDisposed)
                return;
            if (this.Handle == IntPtr.Zero)
                return;
            this.Width = mySkinForm.Width + mySkinForm.ShadowWidth * 2;
            this.Height = mySkinForm.Height + mySkinForm.ShadowWidth * 2;
            this.Location = new System.Drawing.Point(mySkinForm.Left - mySkinForm.ShadowWidth, mySkinForm.Top - mySkinForm.ShadowWidth);
            // A new Bitmap defaults to 32bpp ARGB with every pixel transparent, so when no shadow
            // branch draws (maximized, Shadow off, or MDI child) the window shows nothing.
            canvas = new Bitmap(this.Width, this.Height);
            g = Graphics.FromImage(canvas);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (mySkinForm.WindowState != FormWindowState.Maximized && mySkinForm.Shadow && !mySkinForm.IsMdiChild)
            {
                // A supplied shadow image takes priority, then the straight frame, then the drawn
                // gradient shadow.
                if (mySkinForm.ShadowPalace != null)
                {
                    tar = mySkinForm.ShadowRectangle;
                    ImageDrawRect.DrawRect(g, (Bitmap)mySkinForm.ShadowPalace, ClientRectangle, Rectangle.FromLTRB(tar.X, tar.Y, tar.Width, tar.Height), 1, 1);
                }
                else if (mySkinForm.IsShadowStraight)
                {
                    // The straight variant builds its own bitmap, so the first canvas and its
                    // Graphics are released before being replaced.
                    g.Dispose();
                    canvas.Dispose();
                    canvas = SetRoundedRectBitMap();
                }
                else
                {
                    DrawShadow(g);
                }
            }
            // UpdateLayeredWindow needs per-pixel alpha, so any canvas without a canonical alpha
            // pixel format is rejected here.
            if (!Image.IsCanonicalPixelFormat(canvas.PixelFormat) || !Image.IsAlphaPixelFormat(canvas.PixelFormat))
                throw new ApplicationException("");

            oldBits = IntPtr.Zero;
            // GDI path: screen DC, a compatible memory DC, the canvas as a native bitmap selected
            // into that DC, then one UpdateLayeredWindow call.
            screenDc = NativeMethods.GetDC(IntPtr.Zero);
            hBitMap = IntPtr.Zero;
            memdc = NativeMethods.CreateCompatibleDC(screenDc);
            try
            {
                CCWin.Win32.NativeMethods.Point topPos = new CCWin.Win32.NativeMethods.Point(this.Left, this.Top);
                CCWin.Win32.NativeMethods.Size mySkinsSize = new CCWin.Win32.NativeMethods.Size(this.Width, this.Height);
                CCWin.Win32.NativeMethods.BLENDFUNCTION blendFunc = new CCWin.Win32.NativeMethods.BLENDFUNCTION();
                CCWin.Win32.NativeMethods.Point leftTop = new CCWin.Win32.NativeMethods.Point(0, 0);
                hBitMap = CommonHelperMelmeza.GetBitMapInptr(canvas, Color.FromArgb(0), bitmaps);
                oldBits = NativeMethods.SelectObject(memdc, hBitMap);
                blendFunc.BlendOp = 0;
                // SourceConstantAlpha scales the whole shadow's opacity by 80/255 on top of the
                // bitmap's own alpha.
                blendFunc.SourceConstantAlpha = 80; //透明度
                blendFunc.AlphaFormat = 1;
                blendFunc.BlendFlags = 0;
                // Position, size and content are set together from the memory DC, copying from its
                // top-left corner.
                NativeMethods.UpdateLayeredWindow(this.Handle, screenDc, ref topPos, ref mySkinsSize, memdc, ref leftTop, 0, ref blendFunc, 2);
            }
            finally
            {
                // The previous bitmap is selected back before deleting, because GDI cannot delete
                // a bitmap still selected into a DC.
                if (hBitMap != IntPtr.Zero)
                {
                    NativeMethods.SelectObject(memdc, oldBits);
                    NativeMethods.DeleteObject(hBitMap);
                }
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);
                NativeMethods.DeleteDC(memdc);
                g.Dispose();
                canvas.Dispose();
            }
        }

        /// <summary>
        /// Index 0 is the color next to the main form and index 1 the outer color; DrawShadow
        /// replaces index 0 from the main form's ShadowColor on every draw.
        /// </summary>
        public Color[] ShadowColors;
        public Color[] CornerColors;

        /// <summary>
        /// Disposes designer components, then lets the base class tear down the window, which
        /// raises Disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}

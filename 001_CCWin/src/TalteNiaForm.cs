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
    public class TalteNiaForm : Form
    {

        private List<IntPtr> bitmaps = new List<IntPtr>();
        //这个窗体，作为CCSkinForm的主体走
        private TalteNiaMain mySkinForm;

        private System.ComponentModel.IContainer components = null;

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
            this.TopMost = mySkinForm.TopMost;
            mySkinForm.TopMost = false;
            mySkinForm.BringToFront();
            this.ShowInTaskbar = false;
            mySkinForm.VisibleChanged += new EventHandler(main_VisibleChanged);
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

        void main_VisibleChanged(object sender, EventArgs e)
        {
            if (mySkinForm.Shadow)
            {
                this.Visible = mySkinForm.Visible;
            }

        }
        void mySkinForm_SizeChanged(object sender, EventArgs e)
        {
            SetBits();
        }

        void mySkinForm_LocationChanged(object sender, EventArgs e)
        {
            this.Location = new System.Drawing.Point(mySkinForm.Left - mySkinForm.ShadowWidth, mySkinForm.Top - mySkinForm.ShadowWidth);
        }

        void TalteNiaForm_Disposed(object sender, EventArgs e)
        {
            CommonHelperMelmeza.DisposeObject(bitmaps);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.Dispose();
        }

        private void SetLayeredStyle()
        {
            NativeMethods.SetWindowLong(this.Handle, -20, 0x80020);
        }

        private void DrawShadow(Graphics g)
        {
            ShadowColors[0] = Color.FromArgb(60, mySkinForm.ShadowColor);
            int shadowWidth = mySkinForm.ShadowWidth;
            int alpha;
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
            Size corSize = new Size(mySkinForm.ShadowWidth + mySkinForm.Radius, mySkinForm.ShadowWidth + mySkinForm.Radius);
            Size Sizeoh = new Size(mySkinForm.ShadowWidth, this.Size.Height - corSize.Height * 2);
            Size Sizeow = new Size(this.Size.Width - corSize.Width * 2, mySkinForm.ShadowWidth);
            DrawLines(g, corSize, Sizeoh, Sizeow);
            DrawCorners(g, corSize);
        }

        private void DrawCorners(Graphics g, Size corSize)
        {
            Action<int> draw = (i) =>
            {
                using (GraphicsPath path = new GraphicsPath())
                {
                    Size csize = new Size(corSize.Width * 2, corSize.Height * 2);
                    Size cSize1 = new Size(mySkinForm.Radius * 2, mySkinForm.Radius * 2);

                    Point cp;
                    Point point1, point2;
                    PointF ptf;
                    float fAngle;
                    Rectangle r;
                    switch (i)
                    {
                        case 1:
                            {
                                cp = new Point(0, 0);
                                fAngle = 180;
                                ptf = new PointF(csize.Width - cSize1.Width * 0.5f, csize.Height - cSize1.Height * 0.5f);
                                point1 = new Point(corSize.Width, mySkinForm.ShadowWidth);
                                point2 = new Point(mySkinForm.ShadowWidth, corSize.Height);
                                break;
                            }
                        case 3:
                            {
                                cp = new Point(Width - csize.Width, 0);
                                fAngle = 270;
                                ptf = new PointF(cp.X + cSize1.Width * 0.5f, csize.Height - cSize1.Height * 0.5f);
                                point1 = new Point(Width - mySkinForm.ShadowWidth, corSize.Height);
                                point2 = new Point(Width - corSize.Width, mySkinForm.ShadowWidth);
                                break;
                            }
                        case 7:
                            {
                                cp = new Point(0, Height - csize.Height);
                                fAngle = 90;
                                ptf = new PointF(csize.Width - cSize1.Width * 0.5f, cp.Y + cSize1.Height * 0.5f);
                                point1 = new Point(mySkinForm.ShadowWidth, Height - corSize.Height);
                                point2 = new Point(corSize.Width, Height - mySkinForm.ShadowWidth);
                                break;
                            }
                        default:
                            {
                                cp = new Point(Width - csize.Width, Height - csize.Height);
                                fAngle = 0;
                                ptf = new PointF(cp.X + cSize1.Width * 0.5f, cp.Y + cSize1.Height * 0.5f);
                                point1 = new Point(Width - corSize.Width, Height - mySkinForm.ShadowWidth);
                                point2 = new Point(Width - mySkinForm.ShadowWidth, Height - corSize.Height);
                                break;
                            }
                    }
                    r = new Rectangle(cp, csize);
                    Point innerPoint = new Point(cp.X + (csize.Width - cSize1.Width) / 2, cp.Y + (csize.Height - cSize1.Height) / 2);
                    Rectangle r1 = new Rectangle(innerPoint, cSize1);
                    path.AddArc(r, fAngle, 90);
                    if (mySkinForm.Radius > 3)
                    {
                        path.AddArc(r1, fAngle + 90, -90);
                    }
                    else
                    {
                        path.AddLine(point1, point2);
                    }

                    using (PathGradientBrush pthGrBrush = new PathGradientBrush(path))
                    {
                        Color[] clr = new Color[2];
                        float[] fs = new float[2];
                        ColorBlend blend = new ColorBlend();
                        clr[0] = CornerColors[1];
                        clr[1] = CornerColors[0];
                        fs[0] = 0.0f;
                        fs[1] = 1.0f;
                        blend.Colors = clr;
                        blend.Positions = fs;
                        pthGrBrush.InterpolationColors = blend;
                        pthGrBrush.CenterPoint = ptf;
                        g.FillPath(pthGrBrush, path);
                    }
                }
            };
            draw(1);
            draw(3);
            draw(7);
            draw(9);
        }

        private void DrawLines(Graphics g, Size corSize, Size Sizeoh, Size Sizeow)
        {
            Rectangle topRect = new Rectangle(new Point(corSize.Width, 0), Sizeow);
            Rectangle leftRect = new Rectangle(new Point(0, corSize.Width), Sizeoh);
            Rectangle rightRect = new Rectangle(new Point(this.Size.Width - mySkinForm.ShadowWidth, corSize.Width), Sizeoh);
            Rectangle bottomRect = new Rectangle(new Point(corSize.Width, this.Size.Height - mySkinForm.ShadowWidth), Sizeow);
            using (LinearGradientBrush brush = new LinearGradientBrush(topRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Vertical))
            using (LinearGradientBrush brush1 = new LinearGradientBrush(leftRect, ShadowColors[1], ShadowColors[0], LinearGradientMode.Horizontal))
            using (LinearGradientBrush brush2 = new LinearGradientBrush(rightRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Horizontal))
            using (LinearGradientBrush brush3 = new LinearGradientBrush(bottomRect, ShadowColors[0], ShadowColors[1], LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, topRect);
                g.FillRectangle(brush1, leftRect);
                g.FillRectangle(brush2, rightRect);
                g.FillRectangle(brush3, bottomRect);
            }
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams Result = base.CreateParams;
                Result.ExStyle |= 0x80000;
                return Result;
            }
        }

        public class CommonClass
        {
            public static void SetTaskMenu(Form form)
            {
                int oldstyle1 = NativeMethods.GetWindowLong(new HandleRef(form, form.Handle), -16);
                NativeMethods.SetWindowLong(new HandleRef(form, form.Handle), -16, oldstyle1 | 0x80000 | 0x20000);
            }
        }

        private Bitmap SetRoundedRectBitMap()
        {
            return (Bitmap)SetRoundedRectBitMap(mySkinForm.ShadowColor, new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height));
        }

        private System.Drawing.Image SetRoundedRectBitMap(Color clr, Rectangle rec)
        {
            System.Drawing.Rectangle tar;
            Bitmap canvas;
            Graphics g;
            tar = rec;
            Rectangle rec1 = new Rectangle(mySkinForm.ShadowWidth - 1, mySkinForm.ShadowWidth - 1, mySkinForm.Width + 1, mySkinForm.Height + 1);
            canvas = new Bitmap(tar.Width, tar.Height, PixelFormat.Format32bppArgb);
            g = Graphics.FromImage(canvas);
            using (Pen pen = new Pen(Color.FromArgb(30, clr), mySkinForm.ShadowWidth * 2 - 2))
            {
                g.DrawRectangle(pen, tar);
            }
            using (Pen pen = new Pen(Color.FromArgb(60, clr)))
            {
                g.DrawRectangle(pen, rec1);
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
            if (this.IsDisposed)
                return;
            if (this.Handle == IntPtr.Zero)
                return;
            this.Width = mySkinForm.Width + mySkinForm.ShadowWidth * 2;
            this.Height = mySkinForm.Height + mySkinForm.ShadowWidth * 2;
            this.Location = new System.Drawing.Point(mySkinForm.Left - mySkinForm.ShadowWidth, mySkinForm.Top - mySkinForm.ShadowWidth);
            canvas = new Bitmap(this.Width, this.Height);
            g = Graphics.FromImage(canvas);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (mySkinForm.WindowState != FormWindowState.Maximized && mySkinForm.Shadow && !mySkinForm.IsMdiChild)
            {
                if (mySkinForm.ShadowPalace != null)
                {
                    tar = mySkinForm.ShadowRectangle;
                    ImageDrawRect.DrawRect(g, (Bitmap)mySkinForm.ShadowPalace, ClientRectangle, Rectangle.FromLTRB(tar.X, tar.Y, tar.Width, tar.Height), 1, 1);
                }
                else if (mySkinForm.IsShadowStraight)
                {
                    g.Dispose();
                    canvas.Dispose();
                    canvas = SetRoundedRectBitMap();
                }
                else
                {
                    DrawShadow(g);
                }
            }
            if (!Image.IsCanonicalPixelFormat(canvas.PixelFormat) || !Image.IsAlphaPixelFormat(canvas.PixelFormat))
                throw new ApplicationException("");

            oldBits = IntPtr.Zero;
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
                blendFunc.SourceConstantAlpha = byte.Parse("80"); //透明度
                blendFunc.AlphaFormat = 1;
                blendFunc.BlendFlags = 0;
                NativeMethods.UpdateLayeredWindow(this.Handle, screenDc, ref topPos, ref mySkinsSize, memdc, ref leftTop, 0, ref blendFunc, 2);
            }
            finally
            {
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

        public Color[] ShadowColors;
        public Color[] CornerColors;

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

/*
 * Owner-draws a ToolTip with a vertical two-color gradient, a border, an optional icon, a title
 * and the tip text, all tinted by one opacity value. The constructors set the defaults and call
 * Init, which hooks Popup and Draw and turns on OwnerDraw. When opacity is below 1, Popup first
 * copies the screen area under the tip window into imgDc through the desktop DC. Draw then blits
 * that copy in as the backdrop before painting translucent colors over it, so the tip seems to
 * blend with what lies behind it. The Handle property reaches the base class's non-public window
 * handle by reflection for these native calls.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin
{
    /// <summary>
    /// 皮肤 ToolTip 提示控件。
    /// </summary>
    [ToolboxBitmap(typeof(ToolTip))]
    public class SkinToolTip : ToolTip
    {
        /// <summary>
        /// Screen snapshot filled by BackImage and read by Draw; it is replaced on each translucent
        /// popup and released in Dispose. Draw reads it only under the same conditions under which
        /// Popup fills it: opacity below 1 and a non-zero Handle.
        /// </summary>
        private CCWin.SkinClass.ImageDc imgDc;//背景图。
        private Image image;//图标。
        /// <summary>
        /// Ranges 0 to 1 and is scaled by 255 into the alpha used in Draw; for example, 0.5 gives
        /// 127.
        /// </summary>
        private double opacity;//透明度。
        private Font titleFont;//标题字体。
        private Color backColor2;//背景色2。
        private Color titleFore;//标题字体色。
        private Color tipFore;//提示字体色。
        private Color border;//边框颜色。
        /// <summary>
        /// Icon drawing size, starting at the system small icon size; the Size setter caps each
        /// side at 32.
        /// </summary>
        private Size size;//图标大小。

        /// <summary>
        /// 初始化 SkinToolTip 类的新实例。
        /// </summary>
        public SkinToolTip()
        {
            size = SystemInformation.SmallIconSize;
            opacity = 1;
            border = Color.FromArgb(204, 153, 51);
            backColor2 = Color.FromArgb(255, 180, 105);
            titleFont = new System.Drawing.Font("宋体", 9F, FontStyle.Bold);
            titleFore = Color.Brown;
            tipFore = Color.Chocolate;
            // Both constructors assign the same defaults before Init, so a change to one must be
            // copied to the other.
            Init();
        }

        /// <summary>         
        /// Initializes a new instance of the ToolTip class with the specified container. 
        /// </summary>         
        /// <param name="cont"></param>
        public SkinToolTip(System.ComponentModel.IContainer cont) : base(cont)
        {
            size = SystemInformation.SmallIconSize;
            opacity = 1;
            border = Color.FromArgb(204, 153, 51);
            backColor2 = Color.FromArgb(255, 180, 105);
            titleFont = new System.Drawing.Font("宋体", 9F, FontStyle.Bold);
            titleFore = Color.Brown;
            tipFore = Color.Chocolate;
            Init();
        }

        /// <summary>
        /// OwnerDraw must be true for the Draw event to be raised. Popup is raised before the tip
        /// is shown, so the snapshot exists by the time Draw runs.
        /// </summary>
        private void Init()
        {
            this.ReshowDelay = 800;
            this.Popup += new PopupEventHandler(SkinToolTip_Popup);
            this.Draw += new DrawToolTipEventHandler(SkinToolTip_Draw);
            this.InitialDelay = 500;
            this.OwnerDraw = true;
        }

        #region 属性

        /// <summary>
        /// 获取或设置边框颜色。
        /// </summary>
        [Category("Skin")]
        [Description("边框颜色。")]
        [DefaultValue(typeof(Color), "204, 153, 51")]
        public Color Border
        {
            get { return border; }
            set
            {
                // The new value is only stored; it shows the next time the tip is drawn.
                if (border != value)
                    border = value;
            }
        }
        /// <summary>
        /// 获取或设置文本颜色。
        /// </summary>
        [Browsable(false)]
        new public Color ForeColor
        {
            // Hidden from the property grid; Draw paints the title with TitleFore and the text
            // with TipFore, not with this color.
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        /// <summary>
        /// 获取或设置渐变背景色1。
        /// </summary>
        [Category("Skin")]
        [Description("渐变背景色1。")]
        new public Color BackColor
        {
            // Draw uses this as the top color of the vertical gradient, with the opacity alpha
            // applied.
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }
        /// <summary>
        /// 获取或设置渐变背景色2。
        /// </summary>
        [Category("Skin")]
        [Description("渐变背景色2。")]
        [DefaultValue(typeof(Color), "255, 180, 105")]
        public Color BackColor2
        {
            get { return backColor2; }
            set
            {
                if (backColor2 != value)
                    backColor2 = value;
            }
        }
        /// <summary>
        /// 获取或设置标题字体色。
        /// </summary>
        [Category("Skin")]
        [Description("标题字体色。")]
        [DefaultValue(typeof(Color), "Brown")]
        public Color TitleFore
        {
            get { return titleFore; }
            set
            {
                if (titleFore != value)
                    titleFore = value;
            }
        }
        /// <summary>
        /// 获取或设置提示字体色。
        /// </summary>
        [Category("Skin")]
        [Description("提示字体色。")]
        [DefaultValue(typeof(Color), "Chocolate")]
        public Color TipFore
        {
            get { return tipFore; }
            set
            {
                if (tipFore != value)
                    tipFore = value;
            }
        }
        /// <summary>
        /// 获取或设置标题字体。
        /// </summary>
        [DefaultValue(typeof(Font), "宋体, 9pt, style=Bold")]
        private Font TitleFont
        {
            get { return titleFont; }
            set
            {
                if (titleFont == null)
                    throw new ArgumentNullException("象不允许空值。");

                // The old font is disposed unless it is a system font; the new font is then held
                // here and released in Dispose.
                if (!titleFont.IsSystemFont)
                    titleFont.Dispose();

                titleFont = value;
            }
        }
        /// <summary>
        /// 获取或设置ICon图标模式。
        /// </summary>
        [Description("ICon图标模式。")]
        [Category("Skin")]
        new public ToolTipIcon ToolTipIcon
        {
            get { return base.ToolTipIcon; }
            set
            {
                // While a custom image is set, any assigned mode becomes Info, so base.ToolTipIcon
                // stays non-None and Draw still lays out the icon and title row.
                if (image == null)
                {
                    base.ToolTipIcon = value;
                    return;
                }

                base.ToolTipIcon = ToolTipIcon.Info;
            }
        }
        /// <summary>
        /// 获取或设置ICon图标。
        /// </summary>
        [Category("Skin")]
        [DefaultValue(null)]
        [Description("ICon图标。")]
        new public Image Image
        {
            get { return image; }
            set
            {
                // Routed through ToolTipIcon: a non-null image turns the mode to Info so the icon
                // branch in Draw runs, and null turns it to None.
                image = value;

                if (image != null)
                {
                    this.ToolTipIcon = ToolTipIcon.Info;
                    return;
                }

                this.ToolTipIcon = ToolTipIcon.None;
            }
        }
        /// <summary>
        /// 获取或设置ICon图标大小。
        /// </summary>
        [DefaultValue(typeof(Size), "16, 16")]
        private Size Size
        {
            get { return size; }
            set
            {
                // Each side is clamped on its own, so 48x20 becomes 32x20; there is no lower
                // bound.
                if (value.Width > 32)
                    value.Width = 32;

                if (value.Height > 32)
                    value.Height = 32;

                if (size != value)
                    size = value;
            }
        }
        /// <summary>
        /// 获取或设置透明度。
        /// </summary>
        [Category("Skin")]
        [TypeConverter(typeof(System.Windows.Forms.OpacityConverter))]
        [Description("透明度。")]
        [DefaultValue(1D)]
        new public double Opacity
        {
            get { return opacity; }
            set
            {
                // Read by both Popup and Draw; values of 1 or more skip the snapshot path and draw
                // with full alpha.
                opacity = value;
            }
        }
        #endregion

        /// <summary>
        /// 获取传递给 CreateParams 过程的控件句柄。
        /// </summary>
        protected new IntPtr Handle
        {
            get
            {
                // Zero in the designer, which makes Draw and BackImage skip the native screen
                // copy.
                if (this.DesignMode)
                    return IntPtr.Zero;

                // Reads the base ToolTip's non-public instance Handle; if the property is not
                // found, Zero is returned as well.
                System.Reflection.PropertyInfo pi = typeof(System.Windows.Forms.ToolTip).GetProperty("Handle",
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (pi == null)
                    return IntPtr.Zero;
                return (IntPtr)pi.GetValue(this, null);
            }
        }

        #region 释放

        /// <summary>
        /// 释放由 ToolTip 使用的所有资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then the resources this class holds: the native image DC
            // and the title font, unless it is a system font. The image reference is dropped but
            // not disposed.
            base.Dispose(disposing);

            if (disposing)
            {
                if (imgDc != null)
                    imgDc.Dispose();
                imgDc = null;

                if (titleFont != null && !titleFont.IsSystemFont)
                    titleFont.Dispose();
                titleFont = null;

                image = null;
            }
        }

        #endregion

        #region 事件

        void SkinToolTip_Popup(object sender, PopupEventArgs e)
        {
            // Only translucent tips need the snapshot; opaque fills cover everything behind them.
            if (opacity < 1)
                BackImage();
        }

        void SkinToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            Rectangle rect = e.Bounds;

            // The cast truncates: 0.8 * 255 gives 204.
            int alpha = (int)(opacity * 255);

            // Layout constants: a 5 px side margin and a 20 px title row. Text starts at (5, 3)
            // when there is neither icon nor title.
            int marginX = 5;
            int titleHeight = 20;
            int textX = 5;
            int textY = 3;

            // Copies the snapshot into the tip's own DC at the origin so the translucent fills
            // below blend over it. The HDC must be released before further GDI+ drawing on g.
            if (Handle != IntPtr.Zero && opacity < 1)
            {
                //背景图。
                IntPtr hdc = g.GetHdc();
                NativeMethods.BitBlt(hdc, 0, 0, rect.Width, rect.Height, imgDc.Hdc, 0, 0, 0xcc0020);
                g.ReleaseHdc(hdc);
            }

            // All three colors get the same alpha, so background, border and text fade together.
            Color topColor = Color.FromArgb(alpha, BackColor);
            Color bottomColor = Color.FromArgb(alpha, BackColor2);
            Color borderColor = Color.FromArgb(alpha, Border);

            Brush br;

            //背景色。
            LinearGradientBrush lgBr = new LinearGradientBrush(rect, topColor, bottomColor, LinearGradientMode.Vertical);
            try
            {
                g.FillRectangle(lgBr, rect);
            }
            finally
            {
                if (lgBr != null)
                    lgBr.Dispose();
            }

            //画边线。
            ControlPaint.DrawBorder(g, rect, borderColor, ButtonBorderStyle.Solid);

            Rectangle iconRect = Rectangle.Empty;

            // With an icon, the text moves below the title row. The icon's x shifts left to center
            // icons wider than 16 on the margin; for a 32-wide icon, x = rect.X + 5 - 8. Its y
            // centers the icon in the title row plus 2; for a 16-high icon, (20 - 16) / 2 + 2 = 4.
            if (base.ToolTipIcon != ToolTipIcon.None)
            {
                textX = marginX;
                textY = titleHeight;
                iconRect = new Rectangle(rect.X + marginX - (this.Size.Width - 16) / 2, rect.Y + (titleHeight - this.size.Height) / 2 + 2, this.size.Width, this.size.Height);

                Image icon = image;
                bool disposeIcon = false;

                // Without a custom image, the system icon for the current mode is converted to a
                // bitmap, and only that temporary bitmap is disposed after drawing.
                if (icon == null)
                {
                    Icon sysIcon = GetIcon();
                    if (sysIcon != null)
                    {
                        icon = sysIcon.ToBitmap();
                        disposeIcon = true;
                    }
                }

                if (icon != null)
                {
                    //图标。
                    SkinClass.InterpolationModeGraphics interpolationScope = new SkinClass.InterpolationModeGraphics(g);
                    try
                    {
                        // Translucent tips draw the icon at the same opacity; otherwise the whole
                        // source image is scaled into iconRect.
                        if (opacity < 1)
                            SkinRendering.SkinRenderer.DrawImageWithOpacity(g, icon, iconRect, (float)opacity);
                        else
                            g.DrawImage(icon, iconRect, 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel);
                    }
                    finally
                    {
                        if (interpolationScope != null)
                            interpolationScope.Dispose();
                    }

                    if (disposeIcon)
                        icon.Dispose();
                }
            }

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;

            // A title also pushes the tip text below the 20 px row. The title starts 3 px right of
            // the icon, or at the margin, and is centered vertically through LineAlignment.
            if (!string.IsNullOrEmpty(ToolTipTitle))
            {
                textX = marginX;
                textY = titleHeight;

                int titleX = iconRect.IsEmpty ? marginX : iconRect.Right + 3;
                Rectangle titleRect = new Rectangle(titleX, rect.Y + 2, rect.Width - titleX, titleHeight);

                //标题。
                br = new SolidBrush(Color.FromArgb(alpha, TitleFore));

                try
                {
                    g.DrawString(ToolTipTitle, TitleFont, br, titleRect, sf);
                }
                finally
                {
                    if (br != null)
                        br.Dispose();
                }
            }

            if (!string.IsNullOrEmpty(e.ToolTipText))
            {
                // Beside an icon, the text starts 3 px past its right edge; otherwise it starts at
                // rect.X + textX. The width removes textX on both sides. For 200x60 bounds with a
                // title and no icon, tipRect is (5, 20, 190, 40).
                int tipX = iconRect.IsEmpty ? rect.X + textX : iconRect.Right + 3;
                Rectangle tipRect = new Rectangle(tipX, rect.Y + textY, rect.Width - textX * 2, rect.Height - textY);
                // The centered format is disposed before sf is switched to the typographic format
                // for the body text.
                sf.Dispose();
                sf = StringFormat.GenericTypographic;

                //提示。
                br = new SolidBrush(Color.FromArgb(alpha, TipFore));

                try
                {
                    g.DrawString(e.ToolTipText, e.Font, br, tipRect, sf);
                }
                finally
                {
                    if (br != null)
                        br.Dispose();
                }
            }
            sf.Dispose();
        }

        /// <summary>
        /// GetWindowRect gives screen coordinates, so that same region is copied from the desktop
        /// DC into a new imgDc of matching size. A window at (100,200)-(300,260) gives a 200x60
        /// image taken from screen point (100,200).
        /// </summary>
        private void BackImage()
        {
            IntPtr handle = Handle;

            if (handle == IntPtr.Zero)
                return;

            RECT rect = new RECT();
            NativeMethods.GetWindowRect(handle, ref rect);

            Size size = new Size(rect.Right - rect.Left, rect.Bottom - rect.Top);

            // The previous snapshot is disposed before it is replaced, because each popup can have
            // a different size and position.
            if (imgDc != null)
                imgDc.Dispose();
            imgDc = new CCWin.SkinClass.ImageDc(size.Width, size.Height);

            IntPtr desktophWnd = NativeMethods.GetDesktopWindow();
            IntPtr dc = NativeMethods.GetDC(desktophWnd);
            NativeMethods.BitBlt(imgDc.Hdc, 0, 0, size.Width, size.Height, dc, rect.Left, rect.Top, 0xcc0020);
            // The desktop DC is released right after the copy; imgDc keeps its own copy of the
            // pixels.
            NativeMethods.ReleaseDC(desktophWnd, dc);
        }

        #endregion

        private Icon GetIcon()
        {
            // Maps the current mode to a shared system icon; None falls to default and returns
            // null, so no icon is drawn. Draw calls this only when no custom image is set.
            switch (this.ToolTipIcon)
            {
                case ToolTipIcon.Info:
                    return SystemIcons.Information;
                case ToolTipIcon.Warning:
                    return SystemIcons.Warning;
                case ToolTipIcon.Error:
                    return SystemIcons.Error;
                default:
                    return null;
            }
        }
    }
}

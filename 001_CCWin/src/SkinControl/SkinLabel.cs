/*
 * Draws a label's text with an outline, relief, offset-shadow or image-based effect instead of the
 * standard label painting. OnPaint hands off to DrwEft unless the style is None. DrwEft works out
 * the text origin with GetTextLocation and picks the colors, which may come from the parent's
 * background color. It then calls one drawing routine for the chosen style. Each routine draws
 * copies of the text in the effect color first and the foreground text last, so the real text
 * stays on top.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CCWin.SkinClass;
using System.Drawing.Design;
using TextRendering;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public partial class SkinLabel : System.Windows.Forms.Label
    {
        public SkinLabel()
        {
            // These go through the property setters, so each one also calls Invalidate, which is
            // harmless before the control is shown.
            BorderSize = 1;
            BorderColor = Color.White;
            ArtTextStyle = ArtTextStyle.Border;

            InitializeLabel(this);
            InitStyles();

            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
        }

        /// <summary>
        /// Backing field for ArtTextStyle, which decides whether OnPaint uses the base painting or
        /// one of the custom effect routines.
        /// </summary>
        private ArtTextStyle artTextStyle;
        /// <summary>
        /// 样式
        /// </summary>
        [Category("Skin")]
        [Description("字体样式（None:正常样式,Border:边框样式,Relievo:浮雕样式,Forme:印版样式,Anamorphosis:渐变样式）")]
        [Browsable(true)]
        [DefaultValue(typeof(CCWin.SkinControl.ArtTextStyle), "1")]
        public ArtTextStyle ArtTextStyle
        {
            get { return artTextStyle; }
            set
            {
                if (artTextStyle != value)
                {
                    artTextStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets how many one-pixel steps of offset copies the effect routines draw. Zero or a
        /// negative value draws no copies, so only the foreground text shows.
        /// </summary>
        private int borderSize;
        /// <summary>
        /// BorderSize
        /// </summary>
        [Browsable(true)]
        [Category("Skin")]
        [Description("样式效果宽度")]
        [DefaultValue(1)]
        public int BorderSize
        {
            get { return borderSize; }
            set
            {
                if (borderSize != value)
                {
                    borderSize = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Sets the color of the effect copies. DrwEft overrides it with black or white when
        /// ForeColorSuit is on.
        /// </summary>
        private Color borderColor;
        /// <summary>
        /// 颜色
        /// </summary>
        [Category("Skin")]
        [Description("样式效果颜色")]
        [DefaultValue(typeof(Color), "80, 0, 0, 0")]
        [Browsable(true)]
        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                if (borderColor != value)
                {
                    borderColor = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When true, DrwEft ignores ForeColor and BorderColor and picks a black-and-white pair
        /// from the parent's background color.
        /// </summary>
        private bool foreColorSuit = false;
        /// <summary>
        /// 前景色是否绑定
        /// </summary>
        [Category("Skin")]
        [Description("是否根据所在容器背景色自动适应文本颜色。\n(背景色为暗色时文本显示白色，背景为亮色时文本显示黑色。)")]
        [DefaultValue(false)]
        public bool ForeColorSuit
        {
            get { return foreColorSuit; }
            set
            {
                if (foreColorSuit != value)
                {
                    foreColorSuit = value;
                    Invalidate();
                }
            }

        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            // The effect colors can depend on Parent.BackColor through ForeColorSuit, so a repaint
            // is requested. With style None the base label painting handles the change.
            if (ArtTextStyle != ArtTextStyle.None)
                Invalidate();
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (ArtTextStyle == ArtTextStyle.None)
            {
                base.OnPaint(e);
                return;
            }

            // Empty text draws nothing and skips both the location measuring and the effect
            // routines.
            if (Text.Length == 0)
                return;

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            DrwEft(e.Graphics);
        }

        /// <summary>
        /// 获取控件文本显示长度
        /// </summary>
        /// <param name="txt">要处理的文本</param>
        /// <param name="font">控件Font</param>
        /// <param name="width">控件所需显示的长度</param>
        public string SetStrLeng(string txt, Font font, int width)
        {
            // Drops one trailing character at a time and measures again until the text fits the
            // width, so long strings cost one measurement per removed character. For example, if
            // "Hello" is too wide but "Hel" fits, two passes remove "o" and "l". The Length check
            // ends the loop on an empty string even when width is negative.
            Size fontSize = TextRenderer.MeasureText(txt, font);
            while (fontSize.Width > width)//如果实际文本长度>小于控件长度
            {
                if (txt.Length == 0)
                    break;
                txt = txt.Substring(0, txt.Length - 1);
                fontSize = TextRenderer.MeasureText(txt, font);
            }
            return txt;

        }

        private void DrwEft(Graphics g)
        {
            using (new TextRenderingScope(g))
            {
                PointF point = GetTextLocation(g);
                Color foreColor = ForeColor;
                Color bordColor = BorderColor;
                if (ForeColorSuit)
                {
                    // When the helper returns true, the text is drawn white with black effects;
                    // otherwise it is drawn black with white effects.
                    if (SkinTools.ColorSlantsDarkOrBright(Parent.BackColor))
                    {
                        foreColor = Color.White;
                        bordColor = Color.Black;
                    }
                    else
                    {
                        foreColor = Color.Black;
                        bordColor = Color.White;
                    }
                }

                // The None case never reaches this switch, because OnPaint returns earlier, so the
                // default branch only covers values outside the listed styles.
                switch (artTextStyle)
                {
                    case ArtTextStyle.Relievo:
                        DrwRelievo(g, point, foreColor, bordColor);
                        break;
                    case ArtTextStyle.Border:
                        DrwBorder(g, point, foreColor, bordColor);
                        break;
                    case ArtTextStyle.Forme:
                        DrwForme(g, point, foreColor, bordColor);
                        break;
                    case ArtTextStyle.Anamorphosis:
                        DrwAnamorphosis(g, point, foreColor, bordColor);
                        break;
                    default:
                        break;
                }
            }
        }

        private void DrwForme(System.Drawing.Graphics g, PointF Xy, Color nForceColor, Color bordColor)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            // AutoSize labels are sized to their text, so no trimming is needed. Fixed-size labels
            // cut off overflowing text at a word boundary with an ellipsis.
            format.Trimming = AutoSize ? StringTrimming.None : StringTrimming.EllipsisWord;
            Rectangle rect = new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y)), ClientRectangle.Size);

            using (Brush fBrush = new SolidBrush(bordColor))
            {
                // Draws one copy per step, shifted left and down, which builds a stepped shadow.
                // For example, borderSize 2 draws copies at (-1,+1) and (-2,+2) before the
                // foreground text.
                for (int i = 1; i <= borderSize; ++i)
                {
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X - i), Convert.ToInt32(Xy.Y + i)), ClientRectangle.Size), format);
                }
            }

            using (Brush textBrush = new SolidBrush(nForceColor))
            {
                g.DrawString(Text, Font, textBrush, rect, format);
            }
            // The StringFormat is disposed by hand here instead of through a using block, so an
            // exception thrown by DrawString would skip this call.
            format.Dispose();
        }

        private void DrwRelievo(System.Drawing.Graphics g, PointF Xy, Color nForceColor, Color bordColor)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = AutoSize ? StringTrimming.None : StringTrimming.EllipsisWord;
            Rectangle rect = new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y)), ClientRectangle.Size);

            using (Brush fBrush = new SolidBrush(bordColor))
            {
                // Each step draws two copies, one shifted right and one shifted down. With
                // borderSize 2 that makes four effect draws toward the lower right, which gives a
                // raised look.
                for (int i = 1; i <= borderSize; ++i)
                {
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X + i), Convert.ToInt32(Xy.Y)), ClientRectangle.Size), format);
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y + i)), ClientRectangle.Size), format);
                }
            }

            using (Brush textBrush = new SolidBrush(nForceColor))
            {
                g.DrawString(Text, Font, textBrush, rect, format);
            }
            format.Dispose();
        }

        private void DrwBorder(System.Drawing.Graphics g, PointF Xy, Color nForceColor, Color bordColor)
        {
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = AutoSize ? StringTrimming.None : StringTrimming.EllipsisWord;
            Rectangle rect = new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y)), ClientRectangle.Size);

            using (Brush fBrush = new SolidBrush(bordColor))
            {
                // Draws copies shifted left, up, right and down by each step, so each step adds
                // four draws. With borderSize 1 the four copies surround the glyphs as a one-pixel
                // outline.
                for (int i = 1; i <= borderSize; ++i)
                {
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X - i), Convert.ToInt32(Xy.Y)), ClientRectangle.Size), format);
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y - i)), ClientRectangle.Size), format);
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X + i), Convert.ToInt32(Xy.Y)), ClientRectangle.Size), format);
                    g.DrawString(Text, Font, fBrush, new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y + i)), ClientRectangle.Size), format);
                }
            }

            using (Brush textBrush = new SolidBrush(nForceColor))
            {
                // The foreground is drawn last so it covers the centers of the outline copies.
                g.DrawString(Text, Font, textBrush, rect, format);
            }
            format.Dispose();
        }

        private void DrwAnamorphosis(Graphics g, PointF Xy, Color nForceColor, Color bordColor)
        {
            Rectangle rect = new Rectangle(new Point(Convert.ToInt32(Xy.X), Convert.ToInt32(Xy.Y)), ClientRectangle.Size);
            // The helper renders the whole effect into a bitmap. The last argument is the inverse
            // of AutoSize, in line with how the other routines trim only fixed-size labels.
            using (Image image = SkinTools.ImageLightEffect(Text, Font, nForceColor, bordColor, BorderSize, rect, !AutoSize))
            {
                // Moves the image up and left by half the effect width to center the glow around
                // the text. This uses integer division, so BorderSize 3 shifts by 1 and BorderSize
                // 1 shifts by 0.
                g.DrawImage(image, Xy.X - BorderSize / 2, Xy.Y - BorderSize / 2);
            }
        }

        private PointF GetTextLocation(Graphics g)
        {
            PointF xyPoint = PointF.Empty;
            // GenericTypographic measures without the extra padding GDI+ normally adds, so the
            // centered and right-aligned positions follow the glyph extent more closely.
            SizeF fontSize = g.MeasureString(this.Text, this.Font, PointF.Empty, StringFormat.GenericTypographic);
            if (this.AutoSize)
            {
                // AutoSize labels always start at the top-left padding, whatever TextAlign is set
                // to.
                xyPoint = new PointF(this.Padding.Left, this.Padding.Top);
                return xyPoint;
            }
            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                    xyPoint = new PointF(this.Padding.Left, this.Padding.Top);
                    break;
                case ContentAlignment.TopCenter:
                    // The center cases split the free space evenly and ignore Padding. For
                    // example, Width 100 and text width 40 give X 30.
                    xyPoint = new PointF((this.Width - fontSize.Width) / 2f, this.Padding.Top);
                    break;
                case ContentAlignment.TopRight:
                    // The right-aligned cases place the text inside the right padding. For
                    // example, Width 100, Padding.Right 5 and text width 40 give X 55. If the text
                    // is wider than the control, X goes negative.
                    xyPoint = new PointF(this.Width - (this.Padding.Right + fontSize.Width), this.Padding.Top);
                    break;
                case ContentAlignment.MiddleLeft:
                    xyPoint = new PointF(this.Padding.Left, (this.Height - fontSize.Height) / 2f);
                    break;
                case ContentAlignment.MiddleCenter:
                    xyPoint = new PointF((this.Width - fontSize.Width) / 2f, (this.Height - fontSize.Height) / 2f);
                    break;
                case ContentAlignment.MiddleRight:
                    xyPoint = new PointF(this.Width - (this.Padding.Right + fontSize.Width), (this.Height - fontSize.Height) / 2f);
                    break;
                case ContentAlignment.BottomLeft:
                    xyPoint = new PointF(this.Padding.Left, this.Height - (this.Padding.Bottom + fontSize.Height));
                    break;
                case ContentAlignment.BottomCenter:
                    xyPoint = new PointF((this.Width - fontSize.Width) / 2f, this.Height - (this.Padding.Bottom + fontSize.Height));
                    break;
                case ContentAlignment.BottomRight:
                // The default branch also catches any TextAlign value not listed above and places
                // it bottom-right.
                default:
                    xyPoint = new PointF(this.Width - (this.Padding.Right + fontSize.Width), this.Height - (this.Padding.Bottom + fontSize.Height));
                    break;
            }
            return xyPoint;
        }

        private void InitStyles()
        {
            // ResizeRedraw repaints on every resize because the text origin depends on Width and
            // Height. Double buffering keeps the many overlapping DrawString calls from flickering
            // on screen.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // This style has to be enabled before BackColor is set to Transparent, because
            // WinForms rejects a transparent back color without it.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            // UpdateStyles applies the changed style bits to the existing window handle.
            this.UpdateStyles();
        }
    }
}

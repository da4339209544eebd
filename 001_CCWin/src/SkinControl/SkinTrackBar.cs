/*
 * Paints a track bar in one of three looks chosen by BarStyle: a gray-to-full-saturation gradient
 * of the base color, a fade from the base color to transparent over a zigzag pattern, or user
 * images for the track and the slider. OnPaint draws the track first and then the slider over it.
 * The slider is placed by _scrollRect, and its colors depend on the hover or pressed state.
 * BaseColor and HSL hold the same color in two forms, and each setter updates the other. The
 * saturation gradient is built ahead of time by Initialize, so every setter that changes the color
 * or the style calls it before repainting.
 */
namespace CCWin.SkinControl
{
    using CCWin.Imaging;
    using CCWin.SkinClass;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(TrackBar))]
    public class SkinTrackBar : TrackBarBase
    {
        /// <summary>
        /// Kept in step with _baseColor by the BaseColor and HSL setters; Initialize reads its hue
        /// and luminance to build the saturation gradient.
        /// </summary>
        private CCWin.Imaging.HslColor _hsl;
        /// <summary>
        /// Semi-transparent near-white used for the inner highlight line of the saturation track.
        /// </summary>
        private static readonly Color _lineHsiColor = Color.FromArgb(160,250,250,250);
        /// <summary>
        /// Saturation gradient stops, built by Initialize; stays null until the style is Saturation
        /// at an Initialize call.
        /// </summary>
        private System.Drawing.Drawing2D.ColorBlend _HSLColorScroll = null;
        private Color _baseColor = Color.Red;
        private Image _sliderImg = null;
        private Image _trackImg = null;
        private HSLTrackBarStyle _trackBarStyle = HSLTrackBarStyle.Saturation;
        /// <summary>
        /// Nine-grid margins passed to ImageDrawRect when the track image is stretched.
        /// </summary>
        private Rectangle _rect = new Rectangle(5, 5, 5, 5);

        public SkinTrackBar()
        {
            // _hsl must be set before Initialize runs, because Initialize reads its hue and
            // luminance.
            this._hsl = CCWin.Imaging.ColorConverterEx.ColorToHSL(this._baseColor);
            this.Initialize();
        }

        [Category("Skin"), Description("非图片绘制时SkinTrackBar色调。"), DefaultValue(typeof(Color), "Red")]
        public Color BaseColor
        {
            get
            {
                return this._baseColor;
            }
            set
            {
                if (this._baseColor != value)
                {
                    this._baseColor = value;
                    // Rebuilds the gradient from the new color. Refresh repaints at once, where
                    // the image setters only invalidate.
                    this._hsl = CCWin.Imaging.ColorConverterEx.ColorToHSL(this._baseColor);
                    this.Initialize();
                    this.Refresh();
                }
            }
        }

        [Category("Skin"), Description("滑块")]
        public Image Bar
        {
            get
            {
                return this._sliderImg;
            }
            set
            {
                if (this._sliderImg != value)
                {
                    this._sliderImg = value;
                    this.Invalidate();
                }
            }
        }

        [Category("Skin"), Description("滑块条")]
        public Image Track
        {
            get
            {
                return this._trackImg;
            }
            set
            {
                if (this._trackImg != value)
                {
                    this._trackImg = value;
                    this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public CCWin.Imaging.HslColor HSL
        {
            get
            {
                return this._hsl;
            }
            set
            {
                if (this._hsl != value)
                {
                    this._hsl = value;
                    // Reverse of BaseColor: the HSL value is what was set, and the RGB base color
                    // is derived from it.
                    this._baseColor = CCWin.Imaging.ColorConverterEx.HSLToColor(this._hsl);
                    this.Initialize();
                    this.Refresh();
                }
            }
        }

        [DefaultValue(TickStyle.BottomRight), Description("指示在 SkinTrackBar 上的哪些位置上显示刻度。"), Category("外观")]
        public override TickStyle TickStyle
        {
            get
            {
                return base.TickStyle;
            }
            set
            {
                base.TickStyle = value;
            }
        }

        [Category("Skin"), Description("滑块的绘画模式。"), DefaultValue(HSLTrackBarStyle.Saturation)]
        public HSLTrackBarStyle BarStyle
        {
            get
            {
                return this._trackBarStyle;
            }
            set
            {
                if (this._trackBarStyle != value)
                {
                    this._trackBarStyle = value;
                    // Initialize returns early unless the new style is Saturation, so the blend is
                    // built when that style is chosen.
                    this.Initialize();
                    this.Invalidate();
                }
            }
        }

        [Category("Skin"), Description("滑块条九宫绘画区域"), DefaultValue(typeof(Rectangle), "5,5,5,5")]
        public Rectangle BackRectangle
        {
            get
            {
                return this._rect;
            }
            set
            {
                if (this._rect != value)
                {
                    this._rect = value;
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Color bottomColor;
            bool isHorizontal = this.Orientation == Orientation.Horizontal;
            // Runs before _trackRect and _scrollRect are read below.
            this.CalculateRect();
            Color scrollColor;
            // The slider's overlay and base alphas depend on its state: 200 on hover, 160 when
            // pressed and 180 otherwise.
            switch (base.ScrollState)
            {
                case ControlState.Hover:
                    scrollColor = Color.FromArgb(200, 255, 255, 255);
                    bottomColor = Color.FromArgb(200, this._baseColor);
                    break;
                case ControlState.Pressed:
                    scrollColor = Color.FromArgb(160, 255, 255, 255);
                    bottomColor = Color.FromArgb(160, this._baseColor);
                    break;
                default:
                    scrollColor = Color.FromArgb(180, 255, 255, 255);
                    bottomColor = Color.FromArgb(180, this._baseColor);
                    break;
            }
            // Gradient angle for the slider; the track methods choose their own angles.
            float angle = isHorizontal ? 90f : 0f;
            using (SmoothingModeGraphics s = new SmoothingModeGraphics(g))
            {
                if (this._trackBarStyle == HSLTrackBarStyle.Img)
                {
                    PaintByImg(g, _trackRect, isHorizontal);
                }
                else
                {
                    // Img is handled above, so only Opacity and Saturation reach this switch; any
                    // other style draws no track.
                    switch (this._trackBarStyle)
                    {
                        case HSLTrackBarStyle.Opacity:
                            this.PaintByOpacity(g, _trackRect, isHorizontal);
                            break;

                        case HSLTrackBarStyle.Saturation:
                            this.PaintBySaturation(g, _trackRect, isHorizontal);
                            break;
                    }
                }
                if (this._trackBarStyle == HSLTrackBarStyle.Img)
                {
                    this.PaintScrollByImage(g, this._scrollRect, Orientation, TickStyle);
                }
                else
                {
                    // Every non-image style, Opacity included, draws the slider from the base
                    // color.
                    this.PaintScrollByHsl(g, this._scrollRect, bottomColor, scrollColor, this._baseColor, angle, this.Orientation, this.TickStyle);
                }
            }
        }

        private void PaintScrollByImage(Graphics g, Rectangle rect, Orientation o, TickStyle t)
        {
            if (this.Bar == null)
            {
                return;
            }
            // RotateFlip changes the image in place, so a clone is rotated and disposed, and the
            // stored Bar image stays unrotated across paints.
            Image image = (Image)this._sliderImg.Clone();
            if (o == Orientation.Horizontal)
            {
                // The slider image is rotated to face the tick side. Horizontal with ticks TopLeft
                // turns 180°, and other horizontal cases are left as they are. Vertical turns 90°
                // for TopLeft and 270° for the rest.
                image.RotateFlip((t == TickStyle.TopLeft) ? RotateFlipType.Rotate180FlipNone : RotateFlipType.RotateNoneFlipNone);
            }
            else
            {
                image.RotateFlip((t == TickStyle.TopLeft) ? RotateFlipType.Rotate90FlipNone : RotateFlipType.Rotate270FlipNone);
            }
            g.DrawImage(image, rect);
            image.Dispose();
        }

        private void PaintByImg(Graphics g, Rectangle rect, bool isHorizontal)
        {
            if (this.Track == null)
            {
                return;
            }
            // Clone for the same reason as the slider: the rotation must not build up on the
            // stored Track image.
            Image image = (Image)this._trackImg.Clone();
            if (this.Orientation == Orientation.Vertical)
            {
                image.RotateFlip(RotateFlipType.Rotate270FlipNone); 
            }
            // Stretches the track image into rect, keeping the BackRectangle margins unscaled
            // (nine-grid).
            ImageDrawRect.DrawRect(g, (Bitmap) image, rect,BackRectangle, 1, 1);
            image.Dispose();
        }

        private void PaintBySaturation(Graphics g, Rectangle rect, bool isHorizontal)
        {
            // 0° runs the gradient left to right and 90° runs it top to bottom, so the gray end
            // sits at the start of the track.
            float angle = isHorizontal ? 0f : 90f;
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 6, RoundStyle.All, true))
            {
                // The Empty end colors are placeholders. InterpolationColors replaces them with
                // the three stops from Initialize.
                using (LinearGradientBrush brush = new LinearGradientBrush(rect, Color.Empty, Color.Empty, angle))
                {
                    brush.InterpolationColors = this._HSLColorScroll;
                    g.FillPath(brush, path);
                }
                using (Pen pen = new Pen(_baseColor))
                {
                    g.DrawPath(pen, path);
                }
            }
            // Shrinks by one pixel on each side so the highlight line sits just inside the outer
            // border.
            rect.Inflate(-1, -1);
            using (GraphicsPath path = GraphicsPathHelper.CreatePath(rect, 6, RoundStyle.All, true))
            {
                using (Pen pen2 = new Pen(_lineHsiColor))
                {
                    g.DrawPath(pen2, path);
                }
            }
        }

        private void PaintByOpacity(Graphics g, Rectangle rect, bool isHorizontal)
        {
            // 270° runs the fade from bottom to top when vertical, so the base color is at the
            // bottom and transparent at the top.
            float angle = isHorizontal ? 0f : 270f;
            using (GraphicsPath pathSt = GraphicsPathHelper.CreatePath(rect, 6, RoundStyle.All, true))
            {
                // The white fill and the silver zigzag drawn next show through the transparent
                // end, which makes the fade visible.
                g.FillPath(Brushes.White, pathSt);
                using (Pen pen = new Pen(_baseColor))
                {
                    g.DrawPath(pen, pathSt);
                }
            }
            rect.Inflate(-1, -1);
            List<Point> points = this.CalculatePointsByRectangle(rect, 3, isHorizontal);
            g.DrawLines(Pens.Silver, points.ToArray());
            using (GraphicsPath path2 = GraphicsPathHelper.CreatePath(rect, 6, RoundStyle.All, true))
            {
                using (LinearGradientBrush lgb = new LinearGradientBrush(rect, _baseColor, Color.Transparent, angle))
                {
                    g.FillPath(lgb, path2);
                }
            }
        }

        private List<Point> CalculatePointsByRectangle(Rectangle rect, int space, bool isHorizontal)
        {
            // Number of zigzag steps across the length minus a 2-pixel margin at each end, using
            // integer division. For example, width 20 and space 3 give (20-4)/3 = 5.
            int count = isHorizontal ? ((rect.Width - 4) / space) : ((rect.Height - 4) / space);
            List<Point> points = new List<Point>(count + 1);
            if (isHorizontal)
            {
                rect.X += 2;
                rect.Width -= 4;
                // One pixel is taken off the height so rect.Bottom, which is one past the last
                // row, lands on the rect's last row.
                rect.Height -= 1;
                // Each pass adds a bottom point and, if there is room, a top point one step
                // further, for count+1 points in all. With count 5 and X already moved 2 right:
                // (X,Bottom),(X+3,Y),(X+6,Bottom),(X+9,Y),(X+12,Bottom),(X+15,Y).
                for (int i = 0; i <= count; i += 2)
                {
                    points.Add(new Point(rect.X + (i * space), rect.Bottom));
                    if ((i + 1) <= count)
                    {
                        points.Add(new Point(rect.X + ((i + 1) * space), rect.Y));
                        continue;
                    }
                }
                return points;
            }
            rect.Y += 2;
            rect.Height -= 4;
            rect.Width -= 1;
            // Same zigzag turned on its side: it alternates between the left and right edges while
            // moving down by space.
            for (int j = 0; j <= count; j += 2)
            {
                points.Add(new Point(rect.X, rect.Y + (j * space)));
                if ((j + 1) <= count)
                {
                    points.Add(new Point(rect.Right, rect.Y + ((j + 1) * space)));
                    continue;
                }
            }
            return points;
        }

        /// <summary>
        /// Fills _HSLColorScroll with three stops at positions 0, 0.5 and 1. They keep the current
        /// hue and luminance and set saturation to 0, 0.5 and 1, so the track runs from gray to the
        /// fully saturated color. Other styles leave the blend as it is.
        /// </summary>
        private void Initialize()
        {
            if (this._trackBarStyle != HSLTrackBarStyle.Saturation)
            {
                return;
            }
            if (this._HSLColorScroll == null)
            {
                this._HSLColorScroll = new System.Drawing.Drawing2D.ColorBlend();
            }
            Color[] sdColors = new Color[3];
            // A separate HslColor is used so that changing its Saturation leaves _hsl untouched.
            CCWin.Imaging.HslColor scroll = new CCWin.Imaging.HslColor(this._hsl.Hue, this._hsl.Saturation, this._hsl.Luminance);
            scroll.Saturation = 1.0;
            sdColors[2] = CCWin.Imaging.ColorConverterEx.HSLToColor(scroll);
            scroll.Saturation = 0.5;
            sdColors[1] = CCWin.Imaging.ColorConverterEx.HSLToColor(scroll);
            scroll.Saturation = 0.0;
            sdColors[0] = CCWin.Imaging.ColorConverterEx.HSLToColor(scroll);
            this._HSLColorScroll.Colors = sdColors;
            this._HSLColorScroll.Positions = new float[] { 0f, 0.5f, 1f };
        }
    }
}

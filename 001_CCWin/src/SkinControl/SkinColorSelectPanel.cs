/*
 * Implements a colour picker control that paints hue along the x axis (0 to 360) and luminance
 * down the y axis (1 at the top, 0 at the bottom), all at one saturation. The picked colour is
 * kept both as a Color and as an HslColor, and either property setter updates the other. After an
 * update, the setter discards the cached grid bitmap, repaints and raises SelectedColorChanged.
 * Mouse presses and left-button drags map the pointer position back to hue and luminance through
 * SetSelectedColor. OnPaint rebuilds the grid bitmap only when it has been discarded, then draws
 * the selector ring over it.
 */
namespace CCWin.SkinControl
{
    using CCWin.Imaging;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(ColorDialog))]
    public class SkinColorSelectPanel : Control
    {
        private Color _color = Color.White;
        private ColorSelectMode _selectMode;
        /// <summary>
        /// Template for painting the grid: its saturation follows the selection, lightness stays
        /// 0.5, and DrawFgHsl overwrites its Hue for each strip.
        /// </summary>
        private readonly HslColor _hsl = new HslColor(0, 1, 0.5);
        private HslColor _SelectedHsl = new HslColor(0, 1, 1);
        private bool CanDrag = true;
        /// <summary>
        /// Cached rendering of the grid. It is set to null on resize or on a selection change so
        /// that OnPaint rebuilds it.
        /// </summary>
        private Bitmap imgColor;
        /// <summary>
        /// Key used to store SelectedColorChanged handlers in the control's Events list.
        /// </summary>
        private readonly object EventSelectedColorChanged = new object();
        public event EventHandler SelectedColorChanged
        {
            add { Events.AddHandler(EventSelectedColorChanged, value); }
            remove { Events.RemoveHandler(EventSelectedColorChanged, value); }
        }

        [Description("获取或设置选择的颜色。")]
        [Category("Skin")]
        [DefaultValue(typeof(Color), "White")]
        public Color SelectedColor
        {
            get { return _color; }
            set
            {
                if (_color == value)
                    return;

                _color = value;

                _SelectedHsl = ColorConverterEx.ColorToHSL(value);

                // In the designer, a colour with luminance 1 paints the grid at full saturation
                // instead of the colour's own saturation.
                if (DesignMode && _SelectedHsl.Luminance == 1)
                    _hsl.Saturation = 1;
                else
                    _hsl.Saturation = _SelectedHsl.Saturation;

                // The grid's saturation may have changed, so the cached bitmap must be rebuilt on
                // the next paint.
                DisposeImgColor();

                Refresh();

                OnSelectedColorChanged(EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HslColor SelectedHsl
        {
            get { return _SelectedHsl; }
            set
            {
                // This is a reference check, so a new HslColor with equal values still counts as a
                // change. SetSelectedColor always passes a new instance, so every press or drag
                // step repaints and raises the event.
                if (ReferenceEquals(_SelectedHsl, value))
                    return;

                _SelectedHsl = value;

                // Sets the backing field directly, so the SelectedColor setter and its conversion
                // back to HSL are not run.
                _color = ColorConverterEx.HSLToColor(value);

                if (DesignMode && _SelectedHsl.Luminance == 1)
                    _hsl.Saturation = 1;
                else
                    _hsl.Saturation = _SelectedHsl.Saturation;

                DisposeImgColor();

                Refresh();

                OnSelectedColorChanged(EventArgs.Empty);
            }
        }

        [DefaultValue(typeof(ColorSelectMode), "0")]
        [Category("Skin")]
        [Description("获取或设置颜色选择模式。")]
        public ColorSelectMode SelectMode
        {
            get { return _selectMode; }
            set { _selectMode = value; }
        }

        [Category("Skin")]
        [Description("选择圈是否按下后跟随移动。")]
        [DefaultValue(true)]
        public bool CanDragChangeColor
        {
            get { return CanDrag; }
            set { CanDrag = value; }
        }

        public SkinColorSelectPanel()
        {
            SetStyles();
        }

        protected RectangleF ColorSelectorRect
        {
            get
            {
                // Inverse of SetSelectedColor. With a 360x200 panel, hue 180 and luminance 0.25,
                // the centre is (180, 150).
                var x = _SelectedHsl.Hue * Width / 360f;
                var y = (1 - _SelectedHsl.Luminance) * Height;
                var result = new RectangleF(x, (float)y, 0, 0);
                // Grows the empty rectangle into a 10x10 box around the centre, e.g. (175, 145,
                // 10, 10).
                result.Inflate(5, 5);
                return result;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            DisposeImgColor();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            Focus();

            if (e.Button != MouseButtons.Left)
                return;

            SetSelectedColor(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (!CanDrag)
                return;

            if (e.Button != MouseButtons.Left)
                return;

            // Dragging can leave the control, so the point is clamped to [0, Width] by [0,
            // Height]. This keeps hue within 0 to 360 and luminance within 0 to 1.
            var p = e.Location;
            if (p.X < 0)
                p.X = 0;
            else if (p.X > Width)
                p.X = Width;
            if (p.Y < 0)
                p.Y = 0;
            else if (p.Y > Height)
                p.Y = Height;
            SetSelectedColor(p);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RectangleF clientRect = ClientRectangle;
            // The bitmap matches the client size, which is why it can be drawn unscaled at the
            // origin.
            if (imgColor == null)
            {
                imgColor = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
                using (Graphics p = Graphics.FromImage(imgColor))
                {
                    DrawFgHsl(p, clientRect);
                }
            }
            g.DrawImageUnscaled(imgColor, 0, 0);
            DrawSelectorHslVal(g);
        }

        protected virtual void OnSelectedColorChanged(EventArgs e)
        {
            var handler = Events[EventSelectedColorChanged] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// 绘制前景色色块
        /// </summary>
        private void DrawFgHsl(Graphics graphics, RectangleF rt)
        {
            // Splits the width into 360 one-hue strips. A 720-pixel panel gives 2-pixel strips.
            float width = rt.Width / 360;
            rt.Width = width;
            
            var brush = new LinearGradientBrush(new Point(0, 0), new Point(1, 0), Color.White, Color.White);
            try
            {
                var blend = new ColorBlend();
                blend.Colors = new Color[] { Color.White, Color.White, Color.Black };
                blend.Positions = new float[3] { 0, 0.5f, 1 };
                // Swaps the axes and scales the 0-to-1 gradient to the full height. Each strip
                // then runs white at the top, the hue colour at mid-height and black at the
                // bottom, matching luminance 1 to 0.
                brush.Transform = new Matrix(0, rt.Height, 1, 0, 0, 0);
                for (int i = 0; i < 360; i++)
                {
                    _hsl.Hue = i;
                    // Replaces the middle stop with the current hue at the template's saturation
                    // and 0.5 lightness. The blend is reassigned to the brush on each pass.
                    blend.Colors[1] = ColorConverterEx.HSLToColor(_hsl);
                    brush.InterpolationColors = blend;
                    graphics.FillRectangle(brush, rt);
                    rt.X += width;
                }
            }
            finally
            {
                brush.Dispose();
            }
        }

        /// <summary>
        /// 绘制颜色选择器
        /// </summary>
        private void DrawSelectorHslVal(Graphics graphics)
        {
            RectangleF rc = ColorSelectorRect;
            // Wraps the graphics for drawing the ring and is disposed once the ring is finished.
            var smoothingModeGraphics = new SmoothingModeGraphics(graphics);
            try
            {
                Brush brush = new SolidBrush(Color.FromArgb(160, 255, 255, 255));
                try
                {
                    graphics.FillEllipse(brush, rc);
                }
                finally
                {
                    if (brush != null)
                        brush.Dispose();
                }
                using (var pen = new Pen(Color.FromArgb(60, 230, 230, 230), 2))
                {
                    graphics.DrawEllipse(pen, rc);
                    // Shrinks the box by 2 on each side so the black ring lies just inside the
                    // pale outer ring.
                    rc.Inflate(-2, -2);
                    pen.Color = Color.Black;
                    graphics.DrawEllipse(pen, rc);
                }
            }
            finally
            {
                smoothingModeGraphics.Dispose();
            }
        }

        private void SetStyles()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable
                     | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        private void SetSelectedColor(Point p)
        {
            const int hueFactor = 360;
            const double luminanceFactor = 1;
            // Maps x linearly to hue. On a 200-pixel-wide panel, x = 50 gives hue 90 and x = 200
            // gives 360. On a 100-pixel-high panel, y = 25 gives luminance 0.75.
            var hue = (int)(((double)p.X / Width) * hueFactor);
            var saturation = _hsl.Saturation;
            var luminance = luminanceFactor - ((double)p.Y / Height);
            SelectedHsl = new HslColor(hue, saturation, luminance);
        }

        private void DisposeImgColor()
        {
            //释放之前的资源 防止内存泄露
            if (imgColor != null)
            {
                imgColor.Dispose();
                // Setting the field to null is what makes OnPaint recreate the bitmap.
                imgColor = null;
            }
        }
    }
}

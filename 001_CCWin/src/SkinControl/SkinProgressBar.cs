/*
 * A WinForms progress bar that paints itself by handling WM_PAINT. It draws the track, a fill
 * sized by Value within Minimum..Maximum, and optional percentage or proportion text into an
 * off-screen buffer, then copies that buffer onto the window. In Marquee style, outside the
 * designer, a 10 ms timer moves a 100-pixel elliptical highlight across the track in place of the
 * value fill. The buffer is reallocated on every resize. The window region is rebuilt either from
 * the rounded-corner settings or, when Create is on, from the background image. Property setters
 * store the new value and invalidate, so the next WM_PAINT redraws with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 进度条
    /// </summary>
    [ToolboxBitmap(typeof(ProgressBar))]
    public class SkinProgressBar : ProgressBar
    {
        /// <summary>
        /// 文本格式
        /// </summary>
        public enum TxtFormat
        {
            /// <summary>
            /// 空
            /// </summary>
            None,
            /// <summary>
            /// 百分比
            /// </summary>
            Percentage,
            /// <summary>
            /// 分数
            /// </summary>
            Proportion
        }

        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// _context is the shared application-wide buffer context. _graphics is the off-screen
        /// surface that RenderControl draws into, sized to the client area and reallocated whenever
        /// the control is resized.
        /// </summary>
        private BufferedGraphicsContext _context;
        private BufferedGraphics _graphics;
        /// <summary>
        /// Re-entrancy flag: while a custom paint is running, a nested WM_PAINT is passed to the
        /// base handler instead of rendering again.
        /// </summary>
        private bool _isWmPaint;
        /// <summary>
        /// Left edge of the marquee highlight in pixels. Starting at -100 places the 100-pixel-wide
        /// ellipse fully left of the control, so it slides in from outside.
        /// </summary>
        private int _marqueeValue = -100;
        /// <summary>
        /// Only exists while Style is Marquee; it is created and disposed by the Style setter.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Applied to the completed fraction between 0 and 1, so 0.375 is shown as "37.5%".
        /// </summary>
        private string _formatString = "{0:0.0%}";
        private bool _create;
        private bool _barGlass = true;
        private bool _glass = true;
        private BackStyle _barBackStyle;
        /// <summary>
        /// Amount the bar is inset from the track on each side. Inflating by (-1,-1) turns a 100x20
        /// rectangle at (0,0) into 98x18 at (1,1).
        /// </summary>
        private Size _barMinusSize = new Size(1, 1);
        private TxtFormat _textFormat = TxtFormat.Percentage;
        private int _radius = 2;
        private RoundStyle _radiusStyle = RoundStyle.All;
        private int _barRadius = 2;
        private RoundStyle _barRadiusStyle = RoundStyle.All;
        private Image _back;
        private Image _barBack;
        private Color _trackBack = Color.FromArgb(185, 185, 185);
        private Color _trackFore = Color.FromArgb(15, 181, 43);
        private Color _border = Color.FromArgb(158, 158, 158);
        private Color _innerBorder = Color.FromArgb(200, 250, 250, 250);

        /// <summary>
        /// 构造函数
        /// </summary>
        public SkinProgressBar()
        {
            _context = BufferedGraphicsManager.Current;
            // The context's maximum buffer is raised to the control size plus one so the buffer
            // requested next stays within that limit.
            _context.MaximumBuffer = new Size(Width + 1, Height + 1);
            // The buffer is allocated against a temporary Graphics for this window, which is
            // disposed as soon as allocation is done.
            using (var target = CreateGraphics())
                _graphics = _context.Allocate(target, new Rectangle(Point.Empty, Size));
            ForeColor = Color.Red;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Transparent back colour support must be enabled before BackColor is set to
            // Transparent; WinForms rejects a transparent BackColor otherwise.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            UpdateStyles();
        }

        /// <summary>
        /// 显示产生时触发
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Applies the window region once the handle exists, since the region is set on the
            // window itself.
            RenderRegion();
        }

        /// <summary>
        /// 控件大小改变时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The region is rebuilt first; RenderRegion compares the new size with the cached one,
            // so an unchanged size does no work.
            RenderRegion();
            _context.MaximumBuffer = new Size(Width + 1, Height + 1);
            // The old buffer matches the previous size, so it is released before a new one is
            // allocated for the current client area.
            if (_graphics != null)
            {
                _graphics.Dispose();
                _graphics = null;
            }
            using (var target = CreateGraphics())
                _graphics = _context.Allocate(target, new Rectangle(Point.Empty, Size));
        }

        /// <summary>
        /// 键盘窗体消息
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    if (!_isWmPaint)
                    {
                        _isWmPaint = true;
                        var structPs = new PAINTSTRUCT();
                        // BeginPaint/EndPaint bracket the message so Windows treats the update as
                        // handled. RenderControl draws through its own window DC rather than the
                        // one in PAINTSTRUCT.
                        NativeMethods.BeginPaint(m.HWnd, ref structPs);
                        // Any exception from rendering is caught so that ValidateRect and EndPaint
                        // still run and _isWmPaint is reset. Otherwise every later paint would go
                        // to the base handler.
                        try
                        {
                            RenderControl(m.HWnd);
                        }
                        catch { }
                        // Marks the painted area valid so the same region does not raise WM_PAINT
                        // again.
                        NativeMethods.ValidateRect(m.HWnd, ref structPs.rcPaint);
                        NativeMethods.EndPaint(m.HWnd, ref structPs);
                        _isWmPaint = false;
                        m.Result = Result.TRUE;
                    }
                    else
                        base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// 尝试释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The timer and buffer are released only on explicit disposal. _context is the shared
            // context from BufferedGraphicsManager.Current, so it is only dropped here, never
            // disposed.
            base.Dispose(disposing);
            if (!disposing)
            {
                return;
            }
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            if (_graphics != null)
            {
                _graphics.Dispose();
                _graphics = null;
            }
            if (_context != null)
            {
                _context = null;
            }
        }

        private void RenderControl(IntPtr hWnd)
        {
            // Draws the whole frame into the off-screen buffer, then copies it to the window in
            // one step at the end.
            var graphics = _graphics.Graphics;
            graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // Clearing first keeps the previous frame from showing through the transparent parts.
            graphics.Clear(Color.Transparent);
            var rect = new Rectangle(Point.Empty, Size);

            #region 绘制进度条背景
            // The track is painted at opacity 0.3 when the value fill is drawn, and at 0.45 in
            // marquee mode.
            var opacity = 0.45f;
            var drawValueBar = true;
            // In the designer, Marquee style still shows the value fill, giving a static preview.
            if ((Style == ProgressBarStyle.Marquee) && !DesignMode)
            {
                drawValueBar = false;
            }
            if (drawValueBar)
            {
                opacity = 0.3f;
            }
            SmoothingModeGraphics smoothingModeGraphics = new SmoothingModeGraphics(graphics);
            if (Back == null)
            {
                SkinRendering.ProgressBarPainting.SkinPainter.PaintGradientCore(graphics, rect, TrackBack, Border, InnerBorder, RadiusStyle, Radius, opacity, true, Glass, LinearGradientMode.Vertical);
            }
            else
            {
                // backImage is a copy of Back scaled to the control size and only serves as the
                // region source when Create is on. What appears on screen is Back drawn scaled
                // into rect.
                var backImage = new Bitmap(Back, Size);
                if (Create)
                {
                    RenderRegion(backImage);
                }
                graphics.DrawImage(Back, rect);
                backImage.Dispose();
            }
            var barRect = rect;
            // barRect begins as the full control rectangle inset by BarMinusSize on every side.
            barRect.Inflate(-BarMinusSize.Width, -BarMinusSize.Height);
            #endregion

            if (drawValueBar)
            {
                // The fill width is the completed fraction of the inset width, truncated. With
                // Minimum 0, Maximum 200, Value 50 and an inset width of 98, it is 0.25*98 = 24.5,
                // giving 24 pixels.
                barRect.Width = (int)(((double)(Value - Minimum) / (Maximum - Minimum)) * barRect.Width);
                if (BarBack == null)
                {
                    // In the gradient case the fill is drawn one pixel shorter than in the image
                    // cases.
                    barRect.Height -= 1;
                    SkinRendering.ProgressBarPainting.SkinPainter.PaintGradientCore(graphics, barRect, TrackFore, Border, InnerBorder, BarRadiusStyle, BarRadius, opacity, false, BarGlass, LinearGradientMode.Vertical);
                }
                else if (BarBackStyle == BackStyle.Tile)
                {
                    // A texture brush tiles from the Graphics origin, not from barRect, so the
                    // pattern stays fixed while the fill grows over it.
                    using (var tileBrush = new TextureBrush(BarBack))
                    {
                        tileBrush.WrapMode = WrapMode.Tile;
                        graphics.FillRectangle(tileBrush, barRect);
                    }
                }
                else
                {
                    // The image is stretched to the whole control and then clipped to barRect, so
                    // a growing fill reveals more of one fixed image rather than squeezing it.
                    using (var back = new Bitmap(BarBack, Size))
                        graphics.DrawImageUnscaledAndClipped(back, barRect);
                }

                #region 处理进度条文字提示
                // Text is centred on the whole control rather than on the fill. Percentage with an
                // empty FormatString shows no text, and None never shows text.
                if (!string.IsNullOrEmpty(FormatString) && TextFormat == TxtFormat.Percentage)
                {
                    string text = string.Format(FormatString, (double)(Value - Minimum) / (Maximum - Minimum));
                    TextRenderer.DrawText(graphics, text, Font, rect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
                }
                else if (TextFormat == TxtFormat.Proportion)
                {
                    // Proportion shows Value over Maximum and ignores Minimum, so Value 50 with
                    // Maximum 200 reads "50/200".
                    string text = Value + "/" + Maximum;
                    TextRenderer.DrawText(graphics, text, Font, rect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
                }
                #endregion
            }
            else
            {
                #region 处理进度条颜色渐变
                // Graphics state is saved so the clips set below can be removed afterwards. The
                // first clip keeps the highlight inside the inset track.
                var save = graphics.Save();
                graphics.SetClip(barRect);
                barRect.X = _marqueeValue;
                // The highlight is a 100-pixel-wide ellipse at _marqueeValue, intersected with the
                // track clip, so only the part over the track is visible.
                barRect.Width = 100;
                using (var path = new GraphicsPath())
                {
                    path.AddEllipse(barRect);
                    graphics.SetClip(path, CombineMode.Intersect);
                }
                SkinRendering.ProgressBarPainting.SkinPainter.PaintGradientCore(graphics, barRect, TrackFore, Border, InnerBorder, RoundStyle.None, 8, opacity, false, BarGlass, LinearGradientMode.Vertical);
                using (var brush = new LinearGradientBrush(barRect, InnerBorder, Color.Transparent, 0f))
                {
                    // Factors 0,1,0 at positions 0, 0.5 and 1 give the start colour InnerBorder at
                    // both edges and fully the end colour Transparent at the midpoint of the
                    // horizontal gradient.
                    var barRectBlend = new Blend();
                    barRectBlend.Factors = new float[] { 0f, 1f, 0f };
                    barRectBlend.Positions = new float[] { 0f, 0.5f, 1f };
                    brush.Blend = barRectBlend;
                    graphics.FillRectangle(brush, barRect);
                }
                // Restoring removes both clips so that anything drawn later is not cut to the
                // ellipse.
                graphics.Restore(save);
                #endregion
            }

            smoothingModeGraphics.Dispose();
            // The finished buffer is copied through a freshly obtained window DC, which is
            // released right after.
            var hdc = NativeMethods.GetDC(hWnd);
            using (var target = Graphics.FromHdc(hdc))
                _graphics.Render(target);
            NativeMethods.ReleaseDC(hWnd, hdc);
        }

        /// <summary>
        /// 重绘
        /// </summary>
        private void RenderRegion(Bitmap img = null)
        {
            // When Create is on, the region comes from the given image instead. Calls without an
            // image, such as those from OnCreateControl, OnResize and the Radius setters, then
            // change nothing.
            if (Create)
            {
                if ((img != RegionImg) && (img != null))
                {
                    SkinClass.SkinTools.CreateControlRegion(this, img, 200);
                    RegionImg = img;
                }
                return;
            }
            var rect = new Rectangle(Point.Empty, Size);
            // The rounded region is rebuilt only when size, radius or round style differ from the
            // last applied values. The nullable caches guarantee the first call always builds it.
            if ((rect != OldRect) || (Radius != OldRadius) || (RadiusStyle != OldRadiusStyle))
            {
                RegionHelper.CreateRegion(this, rect, _radius, RadiusStyle);
                OldRect = rect;
                OldRadius = Radius;
                OldRadiusStyle = RadiusStyle;
            }
        }

        /// <summary>
        /// 滚动条滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimer(object sender, EventArgs e)
        {
            // Step per tick is Width divided by MarqueeAnimationSpeed, rounded up, so a larger
            // speed value moves in smaller steps. Width 200 with speed 100 advances 2 pixels per
            // tick.
            _marqueeValue += (int)Math.Ceiling((float)Width / (float)MarqueeAnimationSpeed);
            // Once the highlight's left edge passes the right side, it restarts fully off the left
            // edge.
            if (_marqueeValue > Width)
            {
                _marqueeValue = -100;
            }
            // Only invalidates; the frame itself is drawn by the WM_PAINT handling above.
            Invalidate();
        }

        /// <summary>
        /// Caches of the size, radius and style last used for the region, compared by RenderRegion
        /// to skip needless rebuilds.
        /// </summary>
        private RoundStyle? OldRadiusStyle;
        private int? OldRadius;
        private Bitmap RegionImg;
        private Rectangle OldRect = Rectangle.Empty;

        /// <summary>
        /// 给定样式时定义控件的大小、属性和绘制
        /// </summary>
        [DefaultValue(typeof(bool), "false"), Description("是否开启:根据所绘图限制控件范围"), Category("Skin")]
        public bool Create
        {
            get => _create;
            set
            {
                if (_create != value)
                {
                    _create = value;
                    // Only invalidates. The image-based region is applied on the next paint, and
                    // only when Back is set.
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 滚动条是否启用颜色渐变
        /// </summary>
        [DefaultValue(typeof(bool), "true"), Description("滚动条是否启用颜色渐变"), Category("Bar")]
        public bool BarGlass
        {
            get => _barGlass;
            set
            {
                if (_barGlass != value)
                {
                    _barGlass = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 滚动条空间是否启用颜色渐变
        /// </summary>
        [Category("Skin"), Description("控件是否启用颜色渐变"), DefaultValue(typeof(bool), "true")]
        public bool Glass
        {
            get => _glass;
            set
            {
                if (_glass != value)
                {
                    _glass = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 控制滚动条的绘制模式
        /// </summary>
        [DefaultValue(typeof(BackStyle), "0"), Description("进度条的图像绘制模式"), Category("Bar")]
        public BackStyle BarBackStyle
        {
            get => _barBackStyle;
            set
            {
                if (_barBackStyle != value)
                {
                    _barBackStyle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 滚动条矩形自减宽高
        /// </summary>
        [Category("Bar"), Description("自减宽高。"), DefaultValue(typeof(Size), "1,1")]
        public Size BarMinusSize
        {
            get => _barMinusSize;
            set
            {
                if (_barMinusSize != value)
                {
                    _barMinusSize = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 进度条文本格式
        /// </summary>
        [DefaultValue(typeof(TxtFormat), "1"), Description("进度条文本格式"), Category("Skin")]
        public TxtFormat TextFormat
        {
            get => _textFormat;
            set
            {
                if (_textFormat != value)
                {
                    _textFormat = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件的圆角度
        /// </summary>
        [Category("Skin"), Description("控件圆角大小"), DefaultValue(typeof(int), "2")]
        public int Radius
        {
            get => _radius;
            set
            {
                if (_radius != value)
                {
                    // Values below 1 are stored as 1. The region is rebuilt at once because the
                    // control's corners depend on this value.
                    _radius = value < 1 ? 1 : value;
                    RenderRegion();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件的圆角样式
        /// </summary>
        [Category("Skin"), Description("控件圆角样式"), DefaultValue(typeof(RoundStyle), "1")]
        public RoundStyle RadiusStyle
        {
            get => _radiusStyle;
            set
            {
                if (_radiusStyle != value)
                {
                    _radiusStyle = value;
                    RenderRegion();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置进度条矩形的圆角度
        /// </summary>
        [Category("Bar"), DefaultValue(typeof(int), "2"), Description("进度条圆角大小")]
        public int BarRadius
        {
            get => _barRadius;
            set
            {
                if (_barRadius != value)
                {
                    // Also clamped to at least 1. Only a repaint is needed, since the fill is
                    // drawn inside the existing region.
                    _barRadius = value < 1 ? 1 : value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置进度条矩形的圆角样式
        /// </summary>
        [Description("进度条圆角样式"), DefaultValue(typeof(RoundStyle), "1"), Category("Bar")]
        public RoundStyle BarRadiusStyle
        {
            get => _barRadiusStyle;
            set
            {
                if (_barRadiusStyle != value)
                {
                    _barRadiusStyle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件背景图片
        /// </summary>
        [Description("控件背景图片"), Category("Skin")]
        public Image Back
        {
            get => _back;
            set
            {
                if (_back != value)
                {
                    _back = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 进度条图片
        /// </summary>
        [Description("进度条图片"), Category("Bar")]
        public Image BarBack
        {
            get => _barBack;
            set
            {
                if (_barBack != value)
                {
                    _barBack = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 进度条百分比提示格式
        /// </summary>
        [DefaultValue("{0:0.0%}"), Category("Skin"), Description("进度百分比格式")]
        public string FormatString
        {
            get => _formatString;
            set
            {
                if (_formatString != value)
                {
                    _formatString = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置进度条轨迹背景颜色
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(Color), "185, 185, 185")]
        public Color TrackBack
        {
            get => _trackBack;
            set
            {
                if (_trackBack != value)
                {
                    _trackBack = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置进度条前景颜色
        /// </summary>
        [DefaultValue(typeof(Color), "15, 181, 43"), Category("Bar")]
        public Color TrackFore
        {
            get => _trackFore;
            set
            {
                if (_trackFore != value)
                {
                    _trackFore = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件边框颜色
        /// </summary>
        [DefaultValue(typeof(Color), "158, 158, 158"), Category("Skin")]
        public Color Border
        {
            get => _border;
            set
            {
                if (_border != value)
                {
                    _border = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 获取或设置控件内边框颜色
        /// </summary>
        [DefaultValue(typeof(Color), "200, 250, 250, 250"), Category("Skin")]
        public Color InnerBorder
        {
            get => _innerBorder;
            set
            {
                if (_innerBorder != value)
                {
                    _innerBorder = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 风格
        /// </summary>
        public new ProgressBarStyle Style
        {
            // This property hides the base Style rather than overriding it, so assigning Style
            // through a ProgressBar-typed reference skips the timer handling below.
            get => base.Style;
            set
            {
                if (base.Style == value)
                {
                    return;
                }
                base.Style = value;
                if (value == ProgressBarStyle.Marquee)
                {
                    // Any earlier timer is disposed before a new one replaces it. In the designer
                    // the timer is created but never started.
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    _timer = new Timer();
                    _timer.Interval = 10;
                    _timer.Tick += OnTimer;
                    if (!DesignMode)
                    {
                        _timer.Start();
                    }
                    return;
                }
                // Every other style drops the timer, which stops the marquee animation.
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }
        /// <summary>
        /// 显示的控件文字
        /// </summary>
        [Browsable(true)]
        public override Font Font
        {
            // Only forwards to the base; it exists to carry Browsable(true) so Font appears in the
            // property grid.
            get => base.Font;
            set => base.Font = value;
        }
    }
}

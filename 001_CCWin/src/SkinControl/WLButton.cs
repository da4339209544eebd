using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 按钮前景图形(如箭头)的方向,按顺时针每步 90 度
    /// </summary>
    public enum ForePathRatoteDirection
    {
        Up,
        Right,
        Down,
        Left
    }

    /// <summary>
    /// 前景图形的绘制方式
    /// </summary>
    public enum ForePathRenderMode
    {
        Fill,
        Draw
    }

    /// <summary>
    /// 在给定矩形中生成朝上的前景图形
    /// </summary>
    public delegate GraphicsPath ButtonForePathGetter(Rectangle rect);

    /// <summary>
    /// 无窗口按钮:按主题的颜色方案画出各状态的背景、边框、前景图形与文字
    /// </summary>
    public class WLButton : WLButtonBase
    {
        private SkinButtonThemeBase _theme;

        public WLButton(Control owner)
            : base(owner)
        {
            RotateDirection = ForePathRatoteDirection.Up;
            BorderType = ButtonBorderType.Rectangle;
        }

        /// <summary>
        /// 画完按钮后发生,ClipRectangle 为按钮的矩形
        /// </summary>
        public event PaintEventHandler Paint;

        public bool IsDrawBorder { get; set; }

        /// <summary>
        /// 按下后鼠标移出按钮时是否仍按按下状态绘制
        /// </summary>
        public bool PressedLeaveDrawAsPressed { get; set; }

        public ForePathRatoteDirection RotateDirection { get; set; }

        public ButtonForePathGetter ForePathGetter { get; set; }

        public Size ForePathSize { get; set; }

        public ForePathRenderMode HowForePathRender { get; set; }

        public ButtonBorderType BorderType { get; set; }

        public void SetNewTheme(SkinButtonThemeBase theme)
        {
            _theme = theme;
            Invalidate();
        }

        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
            if (_theme == null)
                return;
            ButtonColorTable table = _theme.ColorTable;
            SkinButtonState state = State;
            if (state == SkinButtonState.PressLeave)
                state = PressedLeaveDrawAsPressed ? SkinButtonState.Pressed : SkinButtonState.Normal;
            Color back = table.BackColorNormal, border = table.BorderColorNormal, fore = table.ForeColorNormal;
            if (!Enabled)
            {
                back = table.BackColorDisabled; border = table.BorderColorDisabled; fore = table.ForeColorDisabled;
            }
            else if (state == SkinButtonState.Hover)
            {
                back = table.BackColorHover; border = table.BorderColorHover; fore = table.ForeColorHover;
            }
            else if (state == SkinButtonState.Pressed)
            {
                back = table.BackColorPressed; border = table.BorderColorPressed; fore = table.ForeColorPressed;
            }

            using (new SmoothingModeGraphics(g))
            {
                BasicBlockPainter.RenderFlatBackground(g, Bounds, back, BorderType, _theme.RoundedRadius, _theme.RoundedStyle);
                if (ForePathGetter != null)
                {
                    Rectangle rect = new Rectangle(Bounds.X + (Bounds.Width - ForePathSize.Width) / 2, Bounds.Y + (Bounds.Height - ForePathSize.Height) / 2, ForePathSize.Width, ForePathSize.Height);
                    using (GraphicsPath path = ForePathGetter(rect))
                    using (Matrix matrix = new Matrix())
                    using (SolidBrush brush = new SolidBrush(fore))
                    using (Pen pen = new Pen(fore))
                    {
                        matrix.RotateAt((int)RotateDirection * 90f, new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f));
                        path.Transform(matrix);
                        if (HowForePathRender == ForePathRenderMode.Fill)
                            g.FillPath(brush, path);
                        else
                            g.DrawPath(pen, path);
                    }
                }
                if (!string.IsNullOrEmpty(Text))
                    TextRenderer.DrawText(g, Text, _theme.TextFont, Bounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                if (IsDrawBorder)
                    BasicBlockPainter.RenderBorder(g, Bounds, border, BorderType, _theme.RoundedRadius, _theme.RoundedStyle);
            }
            if (Paint != null)
                Paint(this, new PaintEventArgs(g, Bounds));
        }
    }
}

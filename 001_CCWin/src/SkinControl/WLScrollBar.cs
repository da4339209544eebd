/*
 * Draws a skinned scroll bar made of two arrow buttons and a draggable thumb, hosted as WLButton
 * children, and keeps an integer Value in Minimum..Maximum tied to the thumb's pixel position. All
 * geometry is computed on demand from the control's size and position and from the XTheme metrics.
 * The thumb's track is a run of MiddleButtonMoveRange pixel positions, which
 * CutePointAndValuePresenter maps to and from the Maximum - Minimum + 1 values. Pressing the thumb
 * starts a drag that moves the pixel position and derives Value from it; pressing an arrow or the
 * track steps Value once and then repeats from a timer. Each Value assignment re-places the thumb
 * when it lies outside that value's pixel span and raises ValueChanged; layout is recomputed on
 * size, location, theme and range changes.
 */
using System;
using System.Windows.Forms;
using CCWin.SkinClass;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using CCWin.Imaging;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 自绘滚动条
    /// </summary>
    /// <remarks>
    /// 实现原则：只实现滚动条的值和滚动条外观的绑定。
    /// </remarks>
    public partial class WLScrollBar : WLContainerBase
    {
        #region 成员变量

        /// <summary>
        /// Translates between pixel offsets along the track and value indices; its counts are kept
        /// in step with the range and the track length by UpdateValuePresenter.
        /// </summary>
        CutePointAndValuePresenter _valuePresenter;
        /// <summary>
        /// True while the left button is held after pressing on the thumb; OnMouseMove then drags
        /// the thumb.
        /// </summary>
        bool _mouseHasDown;
        /// <summary>
        /// True while the left button is held after pressing on an arrow or on the track beside the
        /// thumb; the timer then keeps stepping Value.
        /// </summary>
        bool _scrollBarDown;
        /// <summary>
        /// The part that was pressed in the repeat mode; the timer steps only while the mouse is
        /// still over this same part.
        /// </summary>
        ScrollBarPart _state;
        /// <summary>
        /// Latest mouse position during the repeat mode, read by the timer to test whether the
        /// mouse is still on the pressed part.
        /// </summary>
        Point _locationOfMouseMove;
        /// <summary>
        /// Drag anchor: where the last handled mouse move was, so each move contributes only the
        /// distance since the previous one.
        /// </summary>
        Point _locationOfMouseDown;
        /// <summary>
        /// Drives the repeated stepping: the first tick comes after 400 ms, later ones every 50 ms,
        /// and mouse-up restores 400.
        /// </summary>
        System.Windows.Forms.Timer _Timer;
        WLButton _raiseButton;
        WLButton _descentButton;
        WLButton _middleButton;
        /// <summary>
        /// Key under which ValueChanged handlers are stored in the base class's Events list;
        /// created once in the static constructor.
        /// </summary>
        static readonly object EventKeyOfValueChanged;
        bool _isDrawMiddleButtonBorder;
        /// <summary>
        /// Leading pixel coordinate of the thumb, in the same coordinate space as CtlTop/CtlLeft,
        /// not relative to the track start.
        /// </summary>
        int _MiddleButtonCurrentPositionDot;
        SkinScrollBarThemeBase _xtheme;
        int _maximum;
        int _minimum;
        int _value;
        int _smallChange;
        int _largeChange;
        int _middleButtonLengthPercentage;
        Orientation _Orientation;

        #endregion

        #region MiddleButton的长度的方案

        /// <summary>
        /// 是否可以操作中间按钮
        /// </summary>
        bool CanDragMiddleButton
        {
            get
            {
                // The thumb is usable only when the track has room for it and the control is
                // enabled; Refresh, ResetLayout and OnEnabledChanged use this for the thumb's
                // visibility.
                return CanContainMiddleButton() && Enabled;
            }
        }

        /// <summary>
        /// 是否显示两端的按钮
        /// </summary>
        bool ShowSideButtons
        {
            get
            {
                return XTheme.ShowSideButtons;
            }
        }

        /// <summary>
        /// 是否绘制滚动对话框控件外框中的中间按钮的边框。
        /// </summary>
        /// <remarks>
        /// 这个边框是小滚动条独有的（如原IE的滚动条），大滚动条上绘制边框
        /// 会让外观变得太难看了。所以默认不绘制边框。
        /// </remarks>
        public bool IsDrawMiddleBorder
        {
            get
            {
                return _isDrawMiddleButtonBorder;
            }
            set
            {
                // The flag is mirrored into the thumb button, and only that button is repainted.
                _isDrawMiddleButtonBorder = value;
                _middleButton.IsDrawBorder = value;
                _middleButton.Invalidate();//当属性改变时执行刷新命令
            }
        }

        #region 新方案

        /// <summary>
        /// 中间按钮可以占用的最大长度
        /// </summary>
        int MaxMiddleButtonLength
        {
            get
            {
                // Track length available to the thumb: the control length minus padding at both
                // ends, both arrow buttons (when shown) and the outer spacing at both ends. With
                // length 200, padding 1, side buttons 16 and spacing 1, this gives 200 - 2 - 32 -
                // 2 = 164.
                int sideButtonsLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength * 2 : 0;
                return CtlLength - XTheme.InnerPaddingWidth * 2 - sideButtonsLength - XTheme.MiddleButtonOutterSpace1 * 2;
            }
        }

        /// <summary>
        /// 中间按钮可以移动的范围
        /// </summary>
        int MiddleButtonMoveRange
        {
            get
            {
                // Number of distinct leading positions the thumb can take; the +1 counts both end
                // positions. With a track of 164 and a thumb of 32, the thumb can start at 133
                // positions.
                return MaxMiddleButtonLength - MiddleButtonLength + 1;
            }
        }

        /// <summary>
        /// 获取中间按钮的长度，以像素为单位。
        /// </summary>
        protected int MiddleButtonLength
        {
            get
            {
                //计算中间按钮的长度
                int buttonLength = (int)((float)MaxMiddleButtonLength * (float)MiddleButtonLengthPercentage / 100f);
                // At least 10 pixels of track are kept free so the thumb can still move. At 99
                // percent of 164 the length would be 162, leaving only 2, so it is cut to 154.
                if (MaxMiddleButtonLength - buttonLength < 10)
                {
                    buttonLength = MaxMiddleButtonLength - 10;
                }

                // The thumb is never shorter than 10 pixels, even when the track is too short for
                // that.
                return Math.Max(10, buttonLength);
            }
        }

        /// <summary>
        /// 中间按钮最大
        /// </summary>
        protected int MiddleButtonMaxPositionDot
        {
            get
            {
                // Last leading position of the thumb. With a start of CtlTop + 18 and 133
                // positions, this is CtlTop + 150, so the thumb's far edge touches the end of the
                // track.
                return MiddleButtonPositionBegin + MiddleButtonMoveRange - 1;
            }
        }

        /// <summary>
        /// 获取或设置滚动条中间按钮的位置
        /// </summary>
        protected int MiddleButtonCurrentPositionDot
        {
            get
            {
                return _MiddleButtonCurrentPositionDot;
            }

            set
            {
                #region 检查

                // The comparison uses the raw incoming value, before clamping; assignments that
                // land on the current position cost no relayout.
                if (this._MiddleButtonCurrentPositionDot == value)
                {
                    return;
                }

                // Clamps the position to the track:
                // MiddleButtonPositionBegin..MiddleButtonMaxPositionDot.
                if (value > MiddleButtonMaxPositionDot)
                {
                    _MiddleButtonCurrentPositionDot = MiddleButtonMaxPositionDot;//将中间按钮设置到最后
                }
                else if (value < MiddleButtonPositionBegin)
                {
                    _MiddleButtonCurrentPositionDot = MiddleButtonPositionBegin;
                }
                else
                {
                    _MiddleButtonCurrentPositionDot = value;
                }

                #endregion
                //根据变化绘制中间按钮而避免不必要的重绘。重绘中间按钮：
                _middleButton.Bounds = GetMiddleButtonCurrentDisplayRectangle();
                Invalidate();
            }
        }

        #endregion

        #region 值变更事件的实现

        /// <summary>
        /// 值变更事件
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
                // Handlers are kept in the base class's Events list under a static key, so no
                // per-instance delegate field is needed.
                Events.AddHandler(EventKeyOfValueChanged, value);
            }
            remove
            {
                Events.RemoveHandler(EventKeyOfValueChanged, value);
            }
        }

        /// <summary>
        /// 当滚动条的值改变的时候执行的安全方法
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnValueChanged(EventArgs e)
        {
            // Reads the combined delegate stored for the key; it is null when no handler is
            // attached.
            EventHandler handler = (EventHandler)Events[EventKeyOfValueChanged];
            if (handler != null)
            {
                handler.Invoke(this, e);
            }
        }

        #endregion

        #endregion

        #region 几何属性
        /// <summary>
        /// 获取计算控件的高度或宽度
        /// </summary>
        int CtlLength
        {
            get
            {
                // Length along the scroll direction: height for a vertical bar, width for a
                // horizontal one; all track arithmetic uses this.
                if (BarOrientation == Orientation.Vertical)
                {
                    return CtlSize.Height;
                }
                else
                {
                    return CtlSize.Width;
                }
            }

        }

        /// <summary>
        /// 中间按钮的开始位置，这是控件内部的位置（用作计算）。
        /// </summary>
        int MiddleButtonPositionBegin
        {
            get
            {
                // The track begins after the top/left padding, the first arrow button (only when
                // shown) and the outer spacing. With padding 1, side buttons 16 and spacing 1, it
                // begins 18 pixels past CtlTop or CtlLeft.
                int sideButtonLength = XTheme.ShowSideButtons ? XTheme.SideButtonLength : 0;
                return (BarOrientation == Orientation.Vertical ? CtlTop : CtlLeft) + XTheme.InnerPaddingWidth + sideButtonLength + XTheme.MiddleButtonOutterSpace1;
            }
        }
        #endregion

        #region 计算几何属性

        /// <summary>
        /// 返回向前的按钮（向上或向左）的矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetRaiseButtonRectangle()
        {
            // When the side buttons are hidden the size stays 0 by 0; Rectangle.Contains is then
            // false for every point, so hit-testing never reports this button.
            int width = 0;
            int height = 0;
            if (XTheme.ShowSideButtons)
            {
                // When the bar is shorter than two full side buttons, the available length is
                // split evenly. With length 20 and padding 1, 18 < 32, so each button gets 9
                // pixels.
                int length = Math.Max(0, CtlLength - XTheme.InnerPaddingWidth * 2);
                int sideLength = length < XTheme.SideButtonLength * 2 ? length / 2 : XTheme.SideButtonLength;
                if (BarOrientation == Orientation.Vertical)
                {
                    width = CtlSize.Width - XTheme.InnerPaddingWidth * 2;
                    height = sideLength;
                }
                else
                {
                    width = sideLength;
                    height = CtlSize.Height - XTheme.InnerPaddingWidth * 2;
                }
            }
            return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, CtlTop + XTheme.InnerPaddingWidth, width, height);
        }

        /// <summary>
        /// 返回向后的按钮（向下或向右）的矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetDescentButtonRectangle()
        {
            // The far button copies the near button's size and is placed against the far padding
            // edge, measured from Bounds.Bottom or Bounds.Right.
            Rectangle raiseRect = GetRaiseButtonRectangle();
            if (BarOrientation == Orientation.Vertical)
            {
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth,
                    Bounds.Bottom - XTheme.InnerPaddingWidth - raiseRect.Height,
                    raiseRect.Width, raiseRect.Height);
            }
            else
            {
                return new Rectangle(Bounds.Right - XTheme.InnerPaddingWidth - raiseRect.Width,
                    CtlTop + XTheme.InnerPaddingWidth,
                    raiseRect.Width, raiseRect.Height);
            }
        }

        /// <summary>
        /// 返回中间按钮当前的矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetMiddleButtonCurrentDisplayRectangle()
        {
            if (BarOrientation == Orientation.Vertical)
            {
                // The thumb spans the track position along the scroll axis; across it, the thumb
                // is inset by the padding plus MiddleButtonOutterSpace2 on both sides.
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2, MiddleButtonCurrentPositionDot,
                    CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2, MiddleButtonLength);
            }
            else
            {
                return new Rectangle(MiddleButtonCurrentPositionDot, CtlTop + XTheme.InnerPaddingWidth + XTheme.MiddleButtonOutterSpace2,
                    MiddleButtonLength, CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace2 * 2);
            }
        }

        /// <summary>
        /// 返回中间按钮前部分可绘制矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetMiddleButtonPrePartDisplayRectangle()
        {
            if (BarOrientation == Orientation.Vertical)
            {
                // The track part before the thumb, from the track start up to the thumb's leading
                // edge; its length is 0 when the thumb sits at the start.
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, MiddleButtonPositionBegin,
                    CtlSize.Width - XTheme.InnerPaddingWidth * 2,
                    MiddleButtonCurrentPositionDot - MiddleButtonPositionBegin);
            }
            else
            {
                return new Rectangle(MiddleButtonPositionBegin,
                    CtlTop + XTheme.InnerPaddingWidth,
                    MiddleButtonCurrentPositionDot - MiddleButtonPositionBegin,
                    CtlSize.Height - XTheme.InnerPaddingWidth * 2);
            }
        }

        /// <summary>
        /// 返回中间按钮后部分可绘制矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetMiddleButtonPostPartDisplayRectangle()
        {
            // The track part after the thumb runs from the thumb's trailing edge to the far
            // button, minus the outer spacing.
            Rectangle middleRect = GetMiddleButtonCurrentDisplayRectangle();
            Rectangle descentRect = GetDescentButtonRectangle();
            if (BarOrientation == Orientation.Vertical)
            {
                int height = descentRect.Top - middleRect.Bottom - XTheme.MiddleButtonOutterSpace1;
                // With hidden side buttons the far button rectangle has zero size at the padding
                // edge, and SideButtonLength is added to this part's length.
                if (!XTheme.ShowSideButtons)
                {
                    height += XTheme.SideButtonLength;
                }
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth, middleRect.Bottom,
                    CtlSize.Width - XTheme.InnerPaddingWidth * 2, height);
            }
            else
            {
                int width = descentRect.Left - middleRect.Right - XTheme.MiddleButtonOutterSpace1;
                if (!XTheme.ShowSideButtons)
                {
                    width += XTheme.SideButtonLength;
                }
                return new Rectangle(middleRect.Right, CtlTop + XTheme.InnerPaddingWidth,
                    width, CtlSize.Height - XTheme.InnerPaddingWidth * 2);
            }
        }

        /// <summary>
        /// 向前的按钮的箭头方向
        /// </summary>
        /// <returns></returns>
        ForePathRatoteDirection RotateDirectionOfLessButton()
        {
            // Arrow direction for the near button: up for a vertical bar, left for a horizontal
            // one.
            if (BarOrientation == Orientation.Vertical)
            {
                return ForePathRatoteDirection.Up;
            }
            else
            {
                return ForePathRatoteDirection.Left;
            }
        }

        /// <summary>
        /// 向后的按钮的箭头方向
        /// </summary>
        /// <returns></returns>
        ForePathRatoteDirection RotateDirectionOfGreaterButton()
        {
            // Arrow direction for the far button: down for a vertical bar, right for a horizontal
            // one.
            if (BarOrientation == Orientation.Vertical)
            {
                return ForePathRatoteDirection.Down;
            }
            else
            {
                return ForePathRatoteDirection.Right;
            }
        }

        /// <summary>
        /// 返回背景中间线的矩形
        /// </summary>
        /// <returns></returns>
        Rectangle GetExtraMiddleLineRectangle()
        {
            // Without side buttons there is no extra middle line; filling Rectangle.Empty draws
            // nothing.
            if (!XTheme.ShowSideButtons)
            {
                return Rectangle.Empty;
            }

            if (BarOrientation == Orientation.Vertical)
            {
                // The line is centred across the bar with width ExtraMiddleLineLength, and runs
                // along it from half a side button past the padding to half a side button before
                // the far padding.
                return new Rectangle(CtlLeft + (CtlSize.Width - XTheme.ExtraMiddleLineLength) / 2,
                    CtlTop + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2,
                    XTheme.ExtraMiddleLineLength,
                    CtlSize.Height - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength);
            }
            else
            {
                return new Rectangle(CtlLeft + XTheme.InnerPaddingWidth + XTheme.SideButtonLength / 2,
                    CtlTop + (CtlSize.Height - XTheme.ExtraMiddleLineLength) / 2,
                    CtlSize.Width - XTheme.InnerPaddingWidth * 2 - XTheme.SideButtonLength,
                    XTheme.ExtraMiddleLineLength);
            }
        }
        #endregion

        #region 内部方法
        #region 将鼠标操作映射到按钮、控件完成相应动作

        #region 检查鼠标当前处在什么位置
        /// <summary>
        /// 检查鼠标当前处在什么位置
        /// </summary>
        ScrollBarPart WhereIsMouse(Point p)
        {
            // The order of the tests decides overlaps: arrow buttons first, then the thumb, then
            // the track on either side of it.
            if (GetRaiseButtonRectangle().Contains(p))
            {
                return ScrollBarPart.InRaiseButton;
            }
            else if (GetDescentButtonRectangle().Contains(p))
            {
                return ScrollBarPart.InDescentButton;
            }
            else if (GetMiddleButtonCurrentDisplayRectangle().Contains(p) && CanDragMiddleButton)
            {
                return ScrollBarPart.InMiddleButton;
            }
            else if (GetMiddleButtonPrePartDisplayRectangle().Contains(p))
            {
                return ScrollBarPart.InMiddlePre;
            }
            else if (GetMiddleButtonPostPartDisplayRectangle().Contains(p))
            {
                return ScrollBarPart.InMiddlePost;
            }
            else
            {
                return ScrollBarPart.NotInBar;
            }
        }
        #endregion

        #region 鼠标按下时的处理
        /// <summary>
        /// 鼠标按下时根据所在位置进入拖曳状态或连续滚动状态
        /// </summary>
        /// <param name="p"></param>
        void WhenMouseDown(Point p)
        {
            // The press is classified once; the result picks drag mode or repeat mode.
            ScrollBarPart part = this.WhereIsMouse(p);
            if (part == ScrollBarPart.InMiddleButton)
            {
                // Drag mode: only the anchor is recorded; Value changes later, as the mouse moves.
                _mouseHasDown = true;
                _locationOfMouseDown = p;
            }
            else if (part != ScrollBarPart.NotInBar)
            {
                // Repeat mode: one step is applied immediately, and the timer then repeats it
                // while the button is held.
                _scrollBarDown = true;
                _state = part;
                _locationOfMouseMove = p;
                PlaceMoveScrollBar(part);
                _Timer.Enabled = true;
            }
        }
        #endregion

        #region 滚动条的按位置移动
        /// <summary>
        /// 根据鼠标所在的部分对滚动条的值加上相应的增量
        /// </summary>
        private void PlaceMoveScrollBar(ScrollBarPart type)
        {
            int value = 0;
            switch (type)
            {
                case ScrollBarPart.InRaiseButton:
                    // Arrow buttons step by SmallChange and the track on either side by
                    // LargeChange; the sign follows the direction, with negative toward the near
                    // end.
                    value = -SmallChange;
                    break;

                case ScrollBarPart.InDescentButton:
                    value = SmallChange;
                    break;

                // The thumb never steps Value; it changes Value only by dragging.
                case ScrollBarPart.InMiddleButton:
                    break;

                case ScrollBarPart.InMiddlePre:
                    value = -LargeChange;
                    break;

                case ScrollBarPart.InMiddlePost:
                    value = LargeChange;
                    break;

                default:
                    break;
            }
            // A zero step skips ValueAdd, so a press on the thumb or outside the bar raises no
            // event.
            if (value != 0)
            {
                this.ValueAdd(value);
            }
        }
        #endregion

        #region 检查MouseMove事件
        /// <summary>
        /// 检查MouseMove事件
        /// </summary>
        /// <param name="p"></param>
        void CheckWhereMouseMove(Point p)
        {
            // Only the position is stored here; the timer decides whether to step, using this
            // position.
            _locationOfMouseMove = p;
        }
        #endregion

        #region 拖曳中间按钮
        /// <summary>
        /// 鼠标按住中间按钮移动时改变中间按钮的位置
        /// </summary>
        /// <param name="ps"></param>
        void CheckLocationOfMouseMove(Point ps)
        {
            int offset;
            if (BarOrientation == Orientation.Vertical)
            {
                // Moves outside the span the thumb can cover are ignored, and the anchor is not
                // updated for them; dragging resumes relative to the last accepted position when
                // the mouse comes back.
                if (ps.Y < MiddleButtonPositionBegin || ps.Y > MiddleButtonMaxPositionDot + MiddleButtonLength)
                {
                    return;
                }
                // The offset is measured from the previous accepted move. For example, an anchor
                // at y = 50 and a move to y = 53 give an offset of 3, which shifts the thumb 3
                // pixels toward the far end.
                offset = ps.Y - _locationOfMouseDown.Y;
            }
            else
            {
                if (ps.X < MiddleButtonPositionBegin || ps.X > MiddleButtonMaxPositionDot + MiddleButtonLength)
                {
                    return;
                }
                offset = ps.X - _locationOfMouseDown.X;
            }

            if (offset != 0)
            {
                TransformValueToPoint(offset);
            }
            // The anchor advances after each handled move, so offsets are not added up twice.
            _locationOfMouseDown = ps;
        }
        #endregion

        #region 检查计时器

        /// <summary>
        /// 当滚动条继续滚动时发生的事件
        /// </summary>
        /// <remarks>
        /// 完成对滚动条连续滚动的实现。
        /// </remarks>
        private void DoCheckTimer(object sender, EventArgs e)
        {
            // The first tick arrives after the 400 ms set on mouse-up or construction, and the
            // interval then drops to 50 ms for fast repeating.
            if (_Timer.Interval != 50)
            {
                _Timer.Interval = 50;
            }

            // Steps only while the mouse is still over the part that was pressed. When paging
            // toward the mouse, the thumb eventually slides under the cursor, WhereIsMouse returns
            // the thumb instead, and the paging stops there.
            if (_state == WhereIsMouse(_locationOfMouseMove))
            {
                PlaceMoveScrollBar(_state);
            }
        }

        #endregion

        #endregion
        #endregion

        #region 基础方法
        #region 更新点和值的对应关系
        private void UpdateValuePresenter()
        {
            // Guards calls that can arrive before the presenter exists.
            if (_valuePresenter == null)
            {
                return;
            }

            // The number of values includes both ends; the range 0..100 gives 101 values, spread
            // over the MiddleButtonMoveRange pixel positions.
            int valueCount = Maximum - Minimum + 1;
            int pointCount = MiddleButtonMoveRange;
            // The presenter is reset only when either count changed, so repeated layout passes
            // with the same size and range do no remapping.
            if (valueCount == _valuePresenter.ValueCount && pointCount == _valuePresenter.PointCount)
            {
                return;
            }

            // After the mapping changes, the current Value may map to different pixels, so the
            // thumb is placed again.
            _valuePresenter.SetPointAndValueCount(pointCount, valueCount);
            UpdateMiddleButtonPosition();
            Invalidate();
        }
        #endregion

        #region 根据值设置中间按钮的位置
        void UpdateMiddleButtonPosition()
        {
            int begin = MiddleButtonPositionBegin;
            int start, end;
            // Asks the presenter for the pixel span start..end tied to the value's index; the span
            // is offset by the track start to get control coordinates.
            _valuePresenter.GetPointIndexFromValueIndex(Value - Minimum, out start, out end);
            start += begin;
            end += begin;

            // A thumb already inside the value's span is left alone. During a drag the thumb
            // therefore stays at the exact pixel the user moved it to, as long as that pixel still
            // maps to the same value.
            if (MiddleButtonCurrentPositionDot >= start && MiddleButtonCurrentPositionDot <= end)
            {
                return;
            }

            // At Maximum the thumb snaps to the far end of its span, so it touches the end of the
            // track; any other value snaps to the start of its span.
            if (Value == Maximum)
            {
                MiddleButtonCurrentPositionDot = end;
            }
            else
            {
                MiddleButtonCurrentPositionDot = start;
            }
            Invalidate();
        }
        #endregion

        #region 检查是否能容纳中间按钮
        /// <summary>
        /// 检查滚动条的长度是否足够容纳中间按钮
        /// </summary>
        /// <returns></returns>
        private bool CanContainMiddleButton()
        {
            // Same subtraction as MaxMiddleButtonLength. With length 44, padding 1, spacing 1 and
            // side buttons 16, 44 - 2 - 2 - 32 = 8, which is not above 10, so the thumb is hidden
            // and cannot be dragged.
            int value = CtlLength - XTheme.InnerPaddingWidth * 2 - XTheme.MiddleButtonOutterSpace1 * 2;
            if (XTheme.ShowSideButtons)
            {
                value -= XTheme.SideButtonLength * 2;
            }

            return value > 10;
        }
        #endregion

        #region 设置当前鼠标所在的位置
        void SetButtonStateByLocation(Point mouseLocation, SkinButtonState state)
        {
            // All three buttons are reset first, so that at most one of them (the one under the
            // mouse) carries the given state.
            _raiseButton.State = SkinButtonState.Normal;
            _descentButton.State = SkinButtonState.Normal;
            _middleButton.State = SkinButtonState.Normal;

            switch (this.WhereIsMouse(mouseLocation))
            {
                case ScrollBarPart.InRaiseButton:
                    _raiseButton.State = state;
                    break;
                case ScrollBarPart.InDescentButton:
                    _descentButton.State = state;
                    break;
                case ScrollBarPart.InMiddleButton:
                    _middleButton.State = state;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 拖动滚动条改变位置
        private void TransformValueToPoint(int value)
        {
            int exactValueIndex;
            // Moves the thumb by the drag offset; the position setter clamps it to the track
            // before it is read back.
            MiddleButtonCurrentPositionDot += value;
            // Converts the clamped position into an index counted from the track start, which is
            // the point index the presenter expects.
            int pointIndex = MiddleButtonCurrentPositionDot - MiddleButtonPositionBegin;
            _valuePresenter.GetExactValueIndexFromPointIndex(pointIndex, out exactValueIndex);
            // The value index is relative to Minimum. The Value setter then calls
            // UpdateMiddleButtonPosition, which keeps the dragged pixel when it lies within the
            // value's span.
            Value = Minimum + exactValueIndex;
        }
        #endregion
        #endregion

        #region 绘制方法
        #region 绘制背景
        private void DrawComputedBackground(Graphics g)
        {
            // Fills the whole bar bounds with the theme's background colour, with all corners
            // rounded by BackgroundRadius.
            BasicBlockPainter.RenderFlatBackground(g, Bounds, XTheme.BackColor,
                ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }
        #endregion
        #region 绘制边界
        private void DrawComputedBorder(Graphics g)
        {
            // Outlines the whole bar bounds with the same radius as the background, so the border
            // follows the background's shape.
            BasicBlockPainter.RenderBorder(g, Bounds, XTheme.BorderColor,
                ButtonBorderType.Rectangle, XTheme.BackgroundRadius, RoundStyle.All);
        }
        #endregion

        #region 绘制中间按钮
        private void PaintWLButton(Object sender, PaintEventArgs e)
        {
            // Paint handler of the thumb button: adds grip lines when the theme asks for them.
            if (!XTheme.DrawLinesInMiddleButton)
            {
                return;
            }

            // Three pairs of lines three pixels apart cover 8 pixels along the bar: at offsets 0,
            // 1, 3, 4, 6 and 7.
            int linesWidth = 8;
            // Thumbs too short for the 8-pixel grip plus MiddleBtnLineOutterSpace1 on each side
            // get no grip lines.
            if (MiddleButtonLength < linesWidth + XTheme.MiddleBtnLineOutterSpace1 * 2)
            {
                return;
            }

            Pen pen1 = new Pen(XTheme.MiddleButtonLine1Color);
            Pen pen2 = new Pen(XTheme.MiddleButtonLine2Color);
            // The grip is centred on the paint event's clip rectangle and inset from its sides by
            // MiddleBtnLineOutterSpace2.
            Rectangle rect = e.ClipRectangle;

            if (BarOrientation == Orientation.Vertical)
            {
                int left = rect.Left + XTheme.MiddleBtnLineOutterSpace2;
                int right = rect.Right - XTheme.MiddleBtnLineOutterSpace2 - 1;
                int centerY = rect.Top + (rect.Height - linesWidth) / 2;

                for (int i = 0; i < 3; i++)
                {
                    // Each pair is a line in the first colour with a line in the second colour one
                    // pixel further along, followed by a 3-pixel step.
                    e.Graphics.DrawLine(pen1, left, centerY, right, centerY);
                    e.Graphics.DrawLine(pen2, left, centerY + 1, right, centerY + 1);
                    centerY += 3;
                }
            }
            else
            {
                int centerX = rect.Left + (rect.Width - linesWidth) / 2;
                int top = rect.Top + XTheme.MiddleBtnLineOutterSpace2;
                int bottom = rect.Bottom - XTheme.MiddleBtnLineOutterSpace2 - 1;

                for (int i = 0; i < 3; i++)
                {
                    e.Graphics.DrawLine(pen1, centerX, top, centerX, bottom);
                    e.Graphics.DrawLine(pen2, centerX + 1, top, centerX + 1, bottom);
                    centerX += 3;
                }
            }

            // Both pens are created on every paint and released here.
            pen1.Dispose();
            pen2.Dispose();
        }
        #endregion
        #endregion

        #region 构造函数

        static WLScrollBar()
        {
            // One key object shared by all instances identifies the ValueChanged entry in each
            // instance's Events list.
            EventKeyOfValueChanged = new object();
        }

        /// <summary>
        /// 初始化WLScrollBar的新实例
        /// </summary>
        /// <param name="owner"></param>
        public WLScrollBar(System.Windows.Forms.Control owner)
            : this(owner, Orientation.Vertical)
        {
        }

        /// <summary>
        /// 初始化指定方向的WLScrollBar的新实例
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="orientation"></param>
        public WLScrollBar(System.Windows.Forms.Control owner, Orientation orientation)
            : base(owner)
        {
            // The orientation is fixed at construction; BarOrientation has no setter.
            _Orientation = orientation;
            // The presenter must exist before AddControlsRelated, because the first XTheme access
            // there triggers ApplyTheme, ResetLayout and UpdateValuePresenter.
            _valuePresenter = new CutePointAndValuePresenter();
            _Timer = new System.Windows.Forms.Timer();
            // Initial delay before auto-repeat starts; DoCheckTimer shortens it after the first
            // tick.
            _Timer.Interval = 400;
            _Timer.Tick += new EventHandler(DoCheckTimer);
            // Defaults: range 0..100 (Minimum keeps its default of 0), steps of 1 and 10, and a
            // thumb at 20 percent of the track.
            _maximum = 100;
            _smallChange = 1;
            _largeChange = 10;
            _middleButtonLengthPercentage = 20;
            AddControlsRelated();
        }

        #region 向容器中添加可变的控件

        void AddControlsRelated()
        {
            // All three buttons are created on the same owner as this container and added as child
            // controls.
            _raiseButton = new WLButton(this.Owner);
            _descentButton = new WLButton(this.Owner);
            _middleButton = new WLButton(this.Owner);

            // The buttons keep their pressed look while the mouse is held and dragged off them.
            _middleButton.PressedLeaveDrawAsPressed = true;
            _raiseButton.PressedLeaveDrawAsPressed = true;
            _descentButton.PressedLeaveDrawAsPressed = true;

            WLControls.Add(_raiseButton);//显示
            WLControls.Add(_descentButton);//显示
            WLControls.Add(_middleButton);//显示

            _raiseButton.RotateDirection = RotateDirectionOfLessButton();//旋转方向
            _descentButton.RotateDirection = RotateDirectionOfGreaterButton();//旋转方向

            // This is the first XTheme access, so it also creates the default theme and applies
            // layout; the buttons already exist at this point.
            ApplyButtonTheme();
            // The grip lines are drawn through the thumb's own Paint event, on top of the button's
            // themed face.
            _middleButton.Paint += new PaintEventHandler(PaintWLButton);
        }
        #endregion
        #endregion

        #region 覆盖方法

        #region 重设界面
        /// <summary>
        /// 重设界面
        /// </summary>
        public void RefreshNew()
        {
            // Same as Refresh.
            Refresh();
        }
        #endregion

        #region 刷新形状
        /// <summary>
        /// 刷新形状
        /// </summary>
        public void Refresh()
        {
            // Unlike ResetLayout, this also updates the side buttons' visibility from the theme.
            _middleButton.Visible = CanDragMiddleButton;
            _raiseButton.Visible = ShowSideButtons;
            _descentButton.Visible = ShowSideButtons;

            #region 计算按钮的位置
            _raiseButton.Bounds = GetRaiseButtonRectangle();
            _descentButton.Bounds = GetDescentButtonRectangle();
            _middleButton.Bounds = GetMiddleButtonCurrentDisplayRectangle();//重设大小
            #endregion

            // Placed after the bounds updates so that the remapping uses the current geometry.
            UpdateValuePresenter();
        }
        #endregion

        #region 重新布局按钮
        private void ResetLayout()
        {
            // Recomputes all button rectangles from the current size, position and theme, then
            // brings the value-to-pixel mapping up to date.
            _middleButton.Visible = CanDragMiddleButton;
            _raiseButton.Bounds = GetRaiseButtonRectangle();
            _descentButton.Bounds = GetDescentButtonRectangle();
            _middleButton.Bounds = GetMiddleButtonCurrentDisplayRectangle();
            UpdateValuePresenter();
        }
        #endregion

        #region 应用主题
        private void ApplyTheme()
        {
            // Button appearance first, then layout, because the theme also carries the metrics
            // that the rectangles depend on.
            ApplyButtonTheme();
            ResetLayout();
            Invalidate();
        }

        private void ApplyButtonTheme()
        {
            // Both arrow buttons share the side theme; the thumb uses its own theme.
            _raiseButton.SetNewTheme(XTheme.SideButtonTheme);
            _descentButton.SetNewTheme(XTheme.SideButtonTheme);
            _middleButton.SetNewTheme(XTheme.MdlButtonTheme);

            _raiseButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            _descentButton.ForePathGetter = XTheme.SideButtonForePathGetter;
            _raiseButton.ForePathSize = XTheme.SideButtonForePathSize;
            _descentButton.ForePathSize = XTheme.SideButtonForePathSize;
            _raiseButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            _descentButton.HowForePathRender = XTheme.HowSideButtonForePathDraw;
            // Both side buttons get the same border type from a single chained assignment.
            _descentButton.BorderType = _raiseButton.BorderType = XTheme.SideButtonBorderType;

            _descentButton.Visible = _raiseButton.Visible = XTheme.ShowSideButtons;
        }
        #endregion

        #endregion

        #region 属性

        #region 通过样式设置按钮样式的访问器
        /// <summary>
        /// 获取滚动条的主题对象
        /// </summary>
        public SkinScrollBarThemeBase XTheme
        {
            get
            {
                // A default theme is created on first access. The field is set before ApplyTheme,
                // so the XTheme reads made inside ApplyTheme see it and do not create another
                // theme.
                if (_xtheme == null)
                {
                    _xtheme = new SkinScrollBarThemeBase();
                    ApplyTheme();
                }
                return _xtheme;
            }
        }
        #endregion

        #region 方向
        /// <summary>
        /// 获取控件的方向，如水平、垂直
        /// </summary>
        public Orientation BarOrientation
        {
            get
            {
                return _Orientation;
            }
        }
        #endregion

        #region 控件的实际值
        /// <summary>
        /// 获取或设置一个值，滚动条可以用于控制其它比如图片的比例，其是有意义。
        /// </summary>
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Assignments equal to the stored value are ignored before any clamping.
                if (_value == value)
                {
                    return;
                }

                #region 设置的值检查

                // Out-of-range values are clamped. With 0..100, setting 150 stores 100 and setting
                // -5 stores 0.
                if (value < Minimum)
                {
                    value = Minimum;
                }

                if (value > Maximum)
                {
                    value = Maximum;
                }

                #endregion

                _value = value;
                // Re-places the thumb for the new value, then notifies listeners.
                UpdateMiddleButtonPosition();
                OnValueChanged(EventArgs.Empty);
            }
        }
        #endregion

        #region 控件的最小值
        /// <summary>
        /// 获取或设置控件值的最小值
        /// </summary>
        /// <remarks>
        /// 注意：若被设置的值大于原来的Maximum，则Maximum将被自动置为这个被置的预置值
        /// </remarks>
        public int Minimum
        {
            get
            {
                return _minimum;
            }
            set
            {
                if (_minimum == value)
                {
                    return;
                }

                // Maximum is raised first, so the Value assignment below is not clamped back by
                // the old Maximum.
                if (value > _maximum)
                {
                    _maximum = value;
                }

                // Value is pulled up before the new Minimum is stored. For example, with 0..100
                // and Value 5, setting Minimum to 20 sets Value to 20 and raises ValueChanged.
                if (Value < value)
                {
                    Value = value;
                }

                _minimum = value;
                // The value count changed, so the mapping is rebuilt and the thumb placed again.
                UpdateValuePresenter();
            }
        }
        #endregion

        #region 控件的最大值
        /// <summary>
        /// 获取或设置控件值的最大值
        /// </summary>
        /// <remarks>
        /// 注意：若被设置的值小于原来的Minimum，则Minimum将被自动置为这个被置的预置值
        /// </remarks>
        public int Maximum
        {
            get
            {
                return _maximum;
            }
            set
            {
                if (_maximum == value)
                {
                    return;
                }

                // Minimum is lowered first, so the range stays ordered after the change.
                if (value < _minimum)
                {
                    _minimum = value;
                }

                // Value is pulled down into the new range. For example, with Value 80, setting
                // Maximum to 50 sets Value to 50 and raises ValueChanged.
                if (Value > value)
                {
                    Value = value;
                }

                _maximum = value;
                UpdateValuePresenter();
            }
        }
        #endregion

        #region 单击一次按钮值的改变增量
        /// <summary>
        /// 获取或设置用户单击两端按钮后的滚动增量
        /// </summary>
        public int SmallChange
        {
            get
            {
                return _smallChange;
            }
            set
            {
                // Steps are at least 1; setting 0 or a negative value stores 1, so arrow presses
                // always move Value when it is not already at an end.
                _smallChange = value < 1 ? 1 : value;
            }
        }
        #endregion

        #region 单击按钮之外的部分值的改变增量
        /// <summary>
        /// 获取或设置用户单击中间按钮两侧区域后的滚动增量
        /// </summary>
        public int LargeChange
        {
            get
            {
                return _largeChange;
            }
            set
            {
                // Same lower bound of 1 as SmallChange.
                _largeChange = value < 1 ? 1 : value;
            }
        }
        #endregion

        #region 设置或获取中间按钮长度的百分比
        /// <summary>
        /// 获取或设置滚动条中间按钮的长度的百分比
        /// </summary>
        /// <remarks>
        /// 取值范围为1到99。
        /// </remarks>
        public int MiddleButtonLengthPercentage
        {
            get
            {
                return _middleButtonLengthPercentage;
            }
            set
            {
                #region 检查值是否在范围中并重置一些变量
                if (_middleButtonLengthPercentage == value)
                {
                    return;
                }
                // Values below 1 are stored as 1, and values above 99 as 99; 150, for example,
                // becomes 99.
                if (value < 1)
                {
                    _middleButtonLengthPercentage = 1;//如果其值为0的话将不显示中间按钮，那么用户就无法设置滚动条的值
                }
                else if (value > 99)
                {
                    _middleButtonLengthPercentage = 99;//中间按钮得有可以移动的长度
                }
                else
                {
                    _middleButtonLengthPercentage = value;
                }
                #endregion

                // The thumb length changes the number of track positions, so the mapping is
                // rebuilt before the thumb's rectangle is recomputed.
                UpdateValuePresenter();
                _middleButton.Bounds = GetMiddleButtonCurrentDisplayRectangle();//设置中间按钮的长度
            }
        }
        #endregion

        #endregion

        #region 公共方法
        /// <summary>
        /// 使用一个新的主题替换现有的滚动条主题对象
        /// </summary>
        /// <param name="xtheme"></param>
        public void SetNewTheme(SkinScrollBarThemeBase xtheme)
        {
            // A null theme is rejected with a message read from the localized resources.
            if (xtheme == null)
            {
                throw new ArgumentNullException((string)Localization.ResourceLookup.GetString(14808));
            }

            _xtheme = xtheme;
            // The new theme's metrics change the geometry, so buttons and layout are reapplied.
            ApplyTheme();
            Invalidate();
        }
        #endregion

        #region 内部输入模拟
        /// <summary>
        /// 模拟用户输入，对控件的值加一个增量
        /// </summary>
        /// <param name="amount"></param>
        public void ValueAdd(int amount)
        {
            int value = this.Value;

            // Clamped here before assignment. For example, Value 95 plus LargeChange 10 with
            // Maximum 100 gives 105, which becomes 100.
            value += amount;

            if (value < Minimum)//边界检查
            {
                value = Minimum;
            }
            else if (value > Maximum)
            {
                value = Maximum;
            }

            Value = value;
        }

        /// <summary>
        /// 模拟用户输入，对控件增加一个小的值
        /// </summary>
        public void SmallAdd()
        {
            ValueAdd(SmallChange);
        }

        /// <summary>
        /// 模拟用户输入，对控件减少一个小的值
        /// </summary>
        public void SmallSub()
        {
            ValueAdd(-SmallChange);
        }

        /// <summary>
        /// 模拟用户输入，对控件增加一个大的值
        /// </summary>
        public void LargeAdd()
        {
            ValueAdd(LargeChange);
        }

        /// <summary>
        /// 模拟用户输入，对控件减少一个大的值
        /// </summary>
        public void LargeSub()
        {
            ValueAdd(-LargeChange);
        }
        #endregion

        #region 重载的基类事件
        #region 重写背景绘制方法
        /// <summary>
        /// 重写背景绘制方法
        /// </summary>
        protected override void OnPaintBackground(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBackground(g, clipRect);

            #region 绘制背景
            // The background is drawn first, then the extra middle line on top of it; the buttons
            // are drawn as child controls.
            if (XTheme.DrawBackground)
            {
                DrawComputedBackground(g);
            }
            #endregion

            #region 绘制中间线
            if (XTheme.DrawExtraMiddleLine)
            {
                // The fill is done inside a SmoothingModeGraphics scope created with
                // SmoothingMode.HighSpeed.
                using (SmoothingModeGraphics newg = new SmoothingModeGraphics(g, SmoothingMode.HighSpeed))
                {
                    using (SolidBrush brush = new SolidBrush(XTheme.ExtraMiddleLineColor))
                    {
                        g.FillRectangle(brush, GetExtraMiddleLineRectangle());
                    }
                }
            }
            #endregion
        }
        #endregion

        #region 绘制边框
        /// <summary>
        /// 重写边框绘制方法
        /// </summary>
        protected override void OnPaintBorder(Graphics g, Rectangle clipRect)
        {
            base.OnPaintBorder(g, clipRect);
            // The border is drawn only when the theme enables it, after the base border.
            if (XTheme.DrawBorder)
            { DrawComputedBorder(g); }
        }
        #endregion

        #region 绘制内容
        /// <summary>
        /// 绘制各种控件的事件
        /// </summary>
        protected override void OnPaintContent(Graphics g, Rectangle clipRect)
        {
            base.OnPaintContent(g, clipRect);
        }
        #endregion

        #region 鼠标按下的关联处理
        /// <summary>
        /// 鼠标按下的关联处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts a drag or auto-repeat.
            if (e.Button == MouseButtons.Left)//防止右键按下按钮。
            {
                WhenMouseDown(e.Location);
            }
        }
        #endregion

        #region 鼠标抬起的关联处理
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)//防止右键按下按钮。
            {
                // Ends both drag and repeat modes, so later mouse moves and timer ticks have no
                // effect.
                _mouseHasDown = false;
                _scrollBarDown = false;
                _state = ScrollBarPart.NotInBar;

                _Timer.Enabled = false;
                // Restores the initial delay, so the next press again waits 400 ms before
                // repeating.
                _Timer.Interval = 400;
            }
        }
        #endregion

        #region 鼠标移动的关联处理
        /// <summary>
        /// 鼠标移动的关联处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // In repeat mode only the position is tracked; DoCheckTimer then decides whether the
            // part under the mouse still matches.
            if (_scrollBarDown)
            {
                CheckWhereMouseMove(e.Location);
            }

            if (_mouseHasDown)
            {
                CheckLocationOfMouseMove(e.Location);
            }
        }
        #endregion

        #region 当大小设置发生变化时的事件
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every rectangle and the track length depend on the size, so the layout and the value
            // mapping are recomputed.
            ResetLayout();
        }
        #endregion

        #region 当位置发生变化时的事件
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The track start includes CtlTop/CtlLeft, so the thumb position and all button
            // rectangles depend on location too.
            ResetLayout();//重新设置界面，避免出错。
        }
        #endregion

        #region 在控件中Enable状态发生改变时调用
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // The buttons are created only in AddControlsRelated at the end of the constructor, so
            // this check skips notifications that arrive before that.
            if (_raiseButton != null)
            {
                _descentButton.Enabled = Enabled;
                _raiseButton.Enabled = Enabled;
                // CanDragMiddleButton includes Enabled, so disabling the bar hides the thumb.
                _middleButton.Visible = CanDragMiddleButton;
                Invalidate();
            }
        }
        #endregion
        #endregion

    }
}

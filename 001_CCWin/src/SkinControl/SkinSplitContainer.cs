/*
 * Provides a SplitContainer that paints its own splitter and puts a clickable button in the middle
 * of it, which collapses one chosen panel or restores it. The mouse handlers use _SplitterState to
 * tell a press on the button apart from a splitter drag, and use ControlState to track hover for
 * the button colour. OnMouseUp turns a press and release inside the button into OnCollapseClick,
 * which toggles the state through SetCollapseState and then raises CollapseClick. Collapse saves
 * the current SplitterDistance and the panel's minimum size in fields before moving the splitter
 * to an edge, and Expand writes both back, so the _CollapseState checks make the two calls
 * alternate. OnPaint draws the splitter background and then the button, with an arrow whose
 * direction follows the orientation and the collapse state.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CCWin.SkinClass;
using SkinRendering;
namespace CCWin.SkinControl
{
    /// <summary>
    /// ��Ƥ�汾Splitcontainer���
    /// </summary>
    [ToolboxBitmap(typeof(SplitContainer))]
    public partial class SkinSplitContainer : SplitContainer
    {
        /// <summary>
        /// ���캯��
        /// </summary>
        public SkinSplitContainer()
            : base()
        {
            // UserPaint with double buffering lets OnPaint draw the splitter and button without
            // flicker, and ResizeRedraw repaints on resize because CollapseRect is centred on the
            // control's size.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Seeds the saved distance; Collapse overwrites it before Expand can ever read it.
            _SplitterDistance = SplitterDistance;
        }




        #region �궨��
        /// <summary>
        /// Length along the splitter of the gradient middle segment that GetLineBackRects lays out.
        /// </summary>
        private const int arrowWidth = 16; /* ��ť��� */
        /// <summary>
        /// Length along the splitter of the collapse button that CollapseRect places in the centre.
        /// </summary>
        private const int collapseWidth = 80; /* ��ť��� */
         
        #endregion

        #region �ֶ�
        private CollapsePanel _CollapsePanel = CollapsePanel.Panel1;
        private PanelCollapseState _CollapseState = PanelCollapseState.Expanded;
        /// <summary>
        /// Normal or Hover; OnPaint uses it to choose between ArroColor and ArroHoverColor for the
        /// button.
        /// </summary>
        private ControlState ControlState;
        /// <summary>
        /// Splitter position saved by Collapse and restored by Expand.
        /// </summary>
        private int _SplitterDistance;
        /// <summary>
        /// Minimum size of the collapsing panel, saved because Collapse sets it to 0 so the
        /// splitter can reach the edge, and Expand puts it back.
        /// </summary>
        private int _PanelMinSize;
        /// <summary>
        /// Current left-button gesture: None, Dragging, or CollapseButtonDown. OnMouseUp resets it
        /// to None, and so does any mouse move made without the left button.
        /// </summary>
        private SplitterState _SplitterState;
        private Color _LineBack = Color.FromArgb(206, 238, 255);
        private Color _LineBack2 = Color.FromArgb(105, 200, 254);
        private Color _ArroColor = Color.FromArgb(80, 136, 228);
        private Color _ArroHoverColor = Color.FromArgb(21, 66, 139);

        #endregion

        #region ���������¼�
        /// <summary>
        /// Key object for the Events list, so CollapseClick handlers are stored and found by this
        /// instance's key.
        /// </summary>
        private readonly object COLLAPSE_CLICK = new object();
        /// <summary>
        /// ��ť������¼�
        /// </summary>
        public event EventHandler CollapseClick
        {


                add { Events.AddHandler(COLLAPSE_CLICK, value); }
                remove { Events.RemoveHandler(COLLAPSE_CLICK, value); }

        } 
        #endregion
        /// <summary>
        /// ������һ��
        /// </summary>
        [DefaultValue(typeof(CollapsePanel), "1")]
        public CollapsePanel CollapsePanel
        {
            get { return _CollapsePanel; }
            set
            {
                if (_CollapsePanel == value)
                    return;
                // Expands first so the saved minimum size and distance go back to the panel that
                // was actually collapsed; switching while collapsed would make a later Expand
                // restore them onto the other panel.
                Expand();
                _CollapsePanel = value;
                
            }
        }

        /// <summary>
        /// �ָ��߽��䱳��ɫ1
        /// </summary>
        [Category("Skin")]
        [DefaultValue(typeof(Color), "206, 238, 255")]
        [Description("�ָ��߽��䱳��ɫ1")]
        public Color LineBack
        {
            get
            {
                return _LineBack;
            }
            set
            {
                if (_LineBack != value)
                {
                    _LineBack = value;
                    // Repaints the whole control so the splitter picks up the new colour.
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// �ָ��߽��䱳��ɫ2
        /// </summary>
        [Category("Skin")]
        [DefaultValue(typeof(Color), "105, 200, 254")]
        [Description("�ָ��߽��䱳��ɫ2")]
        public Color LineBack2
        {
            get
            {
                return _LineBack2;
            }
            set
            {
                if (_LineBack2 != value)
                {
                    _LineBack2 = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// ��ͷ��ɫ
        /// </summary>
        [Category("Skin")]
        [DefaultValue(typeof(Color), "80, 136, 228")]
        [Description("��ͷ��ɫ")]
        public Color ArroColor
        {
            get
            {
                return _ArroColor;
            }
            set
            {
                if (_ArroColor != value)
                {
                    _ArroColor = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// ��ͷ����ʱ��ɫ
        /// </summary>
        [Category("Skin")]
        [DefaultValue(typeof(Color), "21, 66, 139")]
        [Description("��ͷ����ʱ��ɫ")]
        public Color ArroHoverColor
        {
            get
            {
                return _ArroHoverColor;
            }
            set
            {
                if (_ArroHoverColor != value)
                {
                    _ArroHoverColor = value;
                    this.Invalidate();
                }
            }
        }

        #region ����ֻ������

        /// <summary>
        /// ��ť���Ĭ�ϴ�С
        /// </summary>
        protected virtual int DefaultCollapseWidth
        {
            // Virtual, so a subclass can change the button length that CollapseRect uses.
            get { return collapseWidth; }
        }

        /// <summary>
        /// ��ͷĬ�ϴ�С
        /// </summary>
        protected virtual int DefaultArrowWidth
        {
            // Virtual, so a subclass can change the length of the gradient middle segment.
            get { return arrowWidth; }
        }

        /// <summary>
        /// ��ť����
        /// </summary>
        protected Rectangle CollapseRect
        {
            get
            {
                // An empty rectangle contains no point, so with None the mouse handlers never see
                // a hover or press on the button.
                if (this.CollapsePanel == CollapsePanel.None)
                    return Rectangle.Empty;
                // Starts from the splitter's own bounds and only narrows it along the splitter's
                // length.
                Rectangle ret = SplitterRectangle;
                if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
                {

                    // Centres the button on the width; for example, Width 300 gives X = (300 - 80)
                    // / 2 = 110, so the button spans 110 to 190.
                    ret.X = (this.Width - DefaultCollapseWidth) / 2;
                    ret.Width = DefaultCollapseWidth;
                }
                else
                {
                    ret.Y = (this.Height - DefaultCollapseWidth) / 2;
                    ret.Height = DefaultCollapseWidth;
                }

                return ret;
            }
        }
        #endregion

        #region ����ʾ״̬
        internal PanelCollapseState GetCollapseState()
        {
            return _CollapseState;
        }

        internal void SetCollapseState(PanelCollapseState value)
        {
            // Asking for the current state does nothing, so Collapse and Expand are not repeated.
            if (_CollapseState == value)
                return;
            // Values other than Collapsed and Expanded are stored without moving the splitter.
            switch (value)
            {
                case PanelCollapseState.Collapsed:
                    Collapse();
                    break;
                case PanelCollapseState.Expanded:
                    Expand();
                    break;
            }
            _CollapseState = value;
        }

        internal ControlState GetControlState()
        {
            return ControlState;
        }
 
        /// <summary>
        /// ���ư�ť
        /// </summary>
        public void Collapse()    /* ���۵���Ϊ��ֱ��ʽ */
        {
            // Length of the control along the split axis, needed to push the splitter to the far
            // edge when Panel2 collapses.
            int totalsize;
            if (CollapsePanel == CollapsePanel.None)
                return;
            if (_CollapseState != PanelCollapseState.Expanded)
                return;
            if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
                totalsize = this.Height;
            else
                totalsize = this.Width;
            // Saves the position before it is changed so Expand can return to it.
            _SplitterDistance = this.SplitterDistance;
            if (CollapsePanel == CollapsePanel.Panel1)
            {
                // SplitterDistance cannot go below Panel1MinSize, so the minimum is saved and
                // zeroed before the splitter moves to 0.
                _PanelMinSize = this.Panel1MinSize;
                this.Panel1MinSize = 0;
                this.SplitterDistance = 0;
            }
            else
            {
                _PanelMinSize = this.Panel2MinSize;
                this.Panel2MinSize = 0;
                // Moves the splitter to the far edge, less its own width and the padding on the
                // split axis; for example, vertical with Width 400, SplitterWidth 4 and no padding
                // gives 396, leaving Panel2 zero wide.
                this.SplitterDistance = totalsize - this.SplitterWidth - (this.Orientation == System.Windows.Forms.Orientation.Horizontal ? this.Padding.Vertical : this.Padding.Horizontal);
            }
            _CollapseState = PanelCollapseState.Collapsed;
            // Only the splitter is repainted, because the arrow direction flips.
            this.Invalidate(SplitterRectangle);

        }

        /// <summary>
        /// չ����ť
        /// </summary>
        public void Expand() /* չ���۵�״̬ */
        {
            if (CollapsePanel == CollapsePanel.None)
                return;
            if (_CollapseState != PanelCollapseState.Collapsed)
                return;
            // Restores the minimum size on the same panel Collapse zeroed; the CollapsePanel
            // setter expands first, so this is still that panel.
            if (CollapsePanel == CollapsePanel.Panel1)
            {
                this.Panel1MinSize = _PanelMinSize;
            }
            else
            {
                this.Panel2MinSize = _PanelMinSize;
            }
            
            // Returns the splitter to where Collapse found it.
            this.SplitterDistance = _SplitterDistance;
            _CollapseState = PanelCollapseState.Expanded;
            this.Invalidate(SplitterRectangle);
        }

        #endregion


        #region �¼�����
     
        /// <summary>
        /// �ı䰴ť����ʾ״̬
        /// </summary>
        internal void SetControlState(ControlState controlstate)
        {
            if (ControlState != controlstate)
            {
                // Reads the button bounds before the state changes, then repaints only that area
                // so the colour switches between normal and hover.
                Rectangle collapseRect = CollapseRect;
                ControlState = controlstate;
                this.Invalidate(collapseRect);
            }
        }

        /// <summary>
        /// ����۵���ʱ����
        /// </summary>
        protected virtual void OnCollapseClick(EventArgs e)
        {
            // Toggles the state first, so CollapseClick handlers already see the new state when
            // they run.
            if (_CollapseState != PanelCollapseState.Collapsed)
                SetCollapseState(PanelCollapseState.Collapsed);
            else
                SetCollapseState(PanelCollapseState.Expanded);
            // Handlers are looked up in the Events list under the key used by the add and remove
            // accessors.
            EventHandler eventHandler = Events[COLLAPSE_CLICK] as EventHandler;
            if (eventHandler != null)
                eventHandler(this, e);
        }
        #endregion

        private void ChangeCursor(Cursor cursor)
        {
            // Assigns only on change, which avoids resetting the cursor on every mouse move.
            if (this.Cursor != cursor)
                this.Cursor = cursor;
        }

        /// <summary>
        /// ����ƹ�����������������������Ʋͣ�ѡ����ť��
        /// </summary>
        /// <param name="e">����¼�����</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A move without the left button means any earlier gesture is over, for example after
            // a release outside the control.
            if (e.Button != MouseButtons.Left)
                _SplitterState = SplitterState.None;
            Rectangle rect = CollapseRect;
            Point point = e.Location;

            // Over the button, unless a drag is in progress: shows a hand, releases mouse capture
            // and returns before base.OnMouseMove, so the base class does not treat the move as a
            // drag.
            if (rect.Contains(point) && _SplitterState != SplitterState.Dragging)
            {
                this.Capture = false;
                ChangeCursor(Cursors.Hand);
                SetControlState(ControlState.Hover);
                return;
            }

            Rectangle splitterRect = SplitterRectangle;
            if (splitterRect.Contains(point))
            {
                SetControlState(ControlState.Normal);
                // While collapsed, or after a press that started on the button, the splitter is
                // not draggable, so the default cursor is shown and the base handler is skipped.
                if (_SplitterState == SplitterState.CollapseButtonDown
                    || (CollapsePanel != CollapsePanel.None && _CollapseState == PanelCollapseState.Collapsed))
                {
                    this.Capture = false;
                    this.Cursor = Cursors.Default;
                    return;
                }
                // Idle over a movable splitter: shows the resize cursor matching the bar's
                // direction and skips the base handler.
                if (_SplitterState == SplitterState.None && !IsSplitterFixed)
                {
                    if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
                        ChangeCursor(Cursors.HSplit);
                    else
                        ChangeCursor(Cursors.VSplit);
                    return;
                }
            }

            SetControlState(ControlState.Normal);
            // Keeps the resize cursor while a drag continues outside the splitter bounds; only
            // this path reaches base.OnMouseMove.
            if (_SplitterState == SplitterState.Dragging && !IsSplitterFixed)
            {
                if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
                    ChangeCursor(Cursors.HSplit);
                else
                    ChangeCursor(Cursors.VSplit);
            }
            else
                this.Cursor = Cursors.Default;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// ����꾭�����ʱ����
        /// </summary>
        /// <param name="e">����¼�����</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control clears hover and resets the cursor.
            SetControlState(ControlState.Normal);
            Cursor = Cursors.Default;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// ���������»�����ʱ����
        /// </summary>
        /// <param name="e">����¼�����</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {

            Rectangle collapseRect = CollapseRect;
            Point point = e.Location;

            // A press on the button, or anywhere while collapsed, is recorded as a button press
            // and returns before the base handler, so a splitter drag never starts in that case;
            // only a release inside the button then toggles.
            if (collapseRect.Contains(point)
                || (CollapsePanel != CollapsePanel.None && _CollapseState == PanelCollapseState.Collapsed))
            {
                _SplitterState = SplitterState.CollapseButtonDown;
                return;
            }

            Rectangle rect = this.SplitterRectangle;
            // Records a drag only for presses on the splitter; the base handler still does the
            // moving.
            if (rect.Contains(point))
                _SplitterState = SplitterState.Dragging;
            base.OnMouseDown(e);

        }

        /// <summary>
        /// ���������ͷ���ʱ����
        /// </summary>
        /// <param name="e">����¼�����</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Repaints the splitter after the base class has handled the key.
            Invalidate(SplitterRectangle);
        }

        /// <summary>
        /// ����
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            
            // Lets the base class finish any drag first, then repaints the splitter at its final
            // position.
            base.OnMouseUp(e);
            Invalidate(SplitterRectangle);
            Rectangle rect = CollapseRect;
            Point point = e.Location;
            // Toggles only when the press began on the button, the left button was used and the
            // release is also inside the button, so dragging off the button cancels the click.
            if (_SplitterState == SplitterState.CollapseButtonDown
                && e.Button == MouseButtons.Left
                && rect.Contains(point))
            {
                OnCollapseClick(EventArgs.Empty);
            }
            // Every release ends the gesture.
            _SplitterState = SplitterState.None;

        }
	  
        /// <summary>
        /// �ػ水ť
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paints first; the splitter and button are drawn over it.
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The background gradient is drawn only for the Vertical orientation; Horizontal gets
            // only the button.
            if (this.Orientation == System.Windows.Forms.Orientation.Vertical)
            {
                Rectangle LineBackRect;
                Rectangle LeftLineBackRect;
                Rectangle RightLineBackRect;
                GetLineBackRects(SplitterRectangle, out LineBackRect, out LeftLineBackRect, out RightLineBackRect);

                using (Brush b = new LinearGradientBrush(LineBackRect, LineBack, LineBack2, LinearGradientMode.Vertical))
                {
                    Blend _blend = new Blend();
                    // Factors equal to positions give an even blend from LineBack to LineBack2
                    // across the middle segment.
                    _blend.Factors = new Single[] { 0f, 0.5f, 1.0f };
                    _blend.Positions = new Single[] { 0f, 0.5f, 1.0f };
                    ((LinearGradientBrush)b).Blend = _blend;
                    g.FillRectangle(b, LineBackRect);
                }
                
                // The two side segments around the middle are filled with the plain first colour.
                using (Brush b = new SolidBrush(LineBack))
                {
                    g.FillRectangle(b, LeftLineBackRect);
                    g.FillRectangle(b, RightLineBackRect);
                }
               

                // If the base class has hidden the opposite panel, the button is not drawn.
                if (CollapsePanel == CollapsePanel.Panel1)
                {
                    if (Panel2Collapsed == true)
                        return;
                }
                else
                {
                    if (Panel1Collapsed == true)
                        return;
                }
            }
            else {
                // The same hidden-panel check for the Horizontal orientation, which skips the
                // background.
                if (this.CollapsePanel == CollapsePanel.Panel1 && Panel2Collapsed == true
                    || this.CollapsePanel == CollapsePanel.Panel2 && Panel1Collapsed == true)
                    return;

            }

            Rectangle rect = CollapseRect;
            // The button fill takes the arrow colour when idle and the hover colour otherwise.
            SkinRenderer.FillRectanglePixels(g, rect, new Size(10, 10), ControlState == ControlState.Normal ? _ArroColor:_ArroHoverColor);
            ArrowDirection arrowsdirection = ArrowDirection.Left;
            bool isCollapsed = _CollapseState == PanelCollapseState.Collapsed;
            // The arrow points the way the splitter will move on click; for example, Panel1
            // expanded in Vertical points Left, and once collapsed it points Right.
            if (CollapsePanel == CollapsePanel.Panel1)
            {
                if (isCollapsed)
                    arrowsdirection = (this.Orientation == System.Windows.Forms.Orientation.Horizontal) ? ArrowDirection.Down : ArrowDirection.Right;
                else
                    arrowsdirection = (this.Orientation == System.Windows.Forms.Orientation.Horizontal) ? ArrowDirection.Up : ArrowDirection.Left;
            }
            else
            {

                if (isCollapsed)
                    arrowsdirection = (this.Orientation == System.Windows.Forms.Orientation.Horizontal) ? ArrowDirection.Up : ArrowDirection.Left;
                else
                    arrowsdirection = (this.Orientation == System.Windows.Forms.Orientation.Horizontal) ? ArrowDirection.Down : ArrowDirection.Right;

            }
            // The arrow brush uses the same hover-dependent colour as the button fill.
            using (Brush arrowBrush = new SolidBrush(ControlState == ControlState.Normal ? _ArroColor : _ArroHoverColor))
                SkinRenderer.DrawArrow(g, rect, arrowsdirection, arrowBrush);



        }

        /// <summary>
        ///��������Ƥ��״̬��
        /// </summary>
        private void GetLineBackRects(Rectangle rect, out Rectangle LineBackRect, out Rectangle LeftLineBackRect, out Rectangle RightLineBackRect)
        {
            // Splits the splitter bounds into a centred middle segment DefaultArrowWidth long and
            // two side segments, with the sides inset by one pixel across the bar.
            int sideLength;
            if (this.Orientation == System.Windows.Forms.Orientation.Horizontal)
            {
                // For a bar running horizontally, the split is along the width.
                sideLength = (rect.Width - DefaultArrowWidth) / 2;  /* ����¼�״̬��ProgressBar��СΪ��ͷ */
                LineBackRect = new Rectangle(rect.X + sideLength,rect.Y, DefaultArrowWidth, rect.Height);
                LeftLineBackRect = new Rectangle(rect.X, rect.Y + 1, sideLength, rect.Height - 2);
                RightLineBackRect = new Rectangle(LineBackRect.Right, rect.Y + 1, sideLength, rect.Height - 2);
            }
            else
            {
                // OnPaint calls this only for Vertical, so this branch is the one used; for
                // example, bounds (200, 0, 4, 300) give sideLength = (300 - 16) / 2 = 142.
                sideLength = (rect.Height - DefaultArrowWidth) / 2;  /* ����¼�״̬��ProgressBar��СΪ��ͷ */
                // With that example the middle segment is (200, 142, 4, 16).
                LineBackRect = new Rectangle(rect.X, rect.Y + sideLength, rect.Width, DefaultArrowWidth);
                // The top side is (201, 0, 2, 142), one pixel narrower on each edge of the bar.
                LeftLineBackRect = new Rectangle(rect.X + 1, rect.Y, rect.Width - 2, sideLength);
                // The bottom side starts where the middle ends: (201, 158, 2, 142).
                RightLineBackRect = new Rectangle(rect.X + 1, LineBackRect.Bottom, rect.Width - 2, sideLength);
            }
            

        }
    }
}

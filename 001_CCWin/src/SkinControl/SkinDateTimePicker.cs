/*
 * Paints a skinned date-picker frame and hosts a borderless TextBox that holds the date text.
 * Mouse enter, mouse leave, focus leave and mouse down update ControlState and repaint, and
 * OnPaint picks the arrow image from that state. Each mouse down toggles a drop-down: opening
 * builds a new SkinMonthCalendar, passing it this control, and shows it in a SkinDropDown. When
 * the drop-down closes, the state resets and SelectedValueChange fires with the TextBox text.
 * DropDownStyle shows or hides the TextBox.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace CCWin.SkinControl
{
    ///<summary>
    /// 日期选择控件
    ///</summary>
    [ToolboxBitmap(typeof(DateTimePicker))]
    [DefaultEvent("SelectedValueChange")]
    public partial class SkinDateTimePicker : UserControl
    {
        #region 定义事件
        /// <summary>
        /// Raised from DropDown_Closed with the TextBox text on every close of the drop-down,
        /// whether or not the text changed.
        /// </summary>
        public event SelectedValueChangeEventHandler SelectedValueChange;

        #endregion

        ///<summary>
        /// 下拉箭头
        ///</summary>
        private Bitmap ArrowBitmap = Properties.Resources.AlDateTimePicker;
        /// <summary>
        /// The numeric values are passed to ImageDrawRect.DrawRect as the index, so the numbers
        /// matter, not the declaration order; MouseOver is 2 although it is listed last.
        /// </summary>
        private enum PickerState
        {
            MouseNone = 1,
            MouseDown = 3,
            MouseOver = 2
        };
        /// <summary>
        /// Written by the mouse and focus handlers and read by OnPaint to choose the arrow image.
        /// </summary>
        private PickerState ControlState = PickerState.MouseNone;
        public SkinDateTimePicker()
        {
            InitializeComponent();
            // This style must be on before BackColor is set to Color.Transparent below, or
            // WinForms rejects the transparent colour.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
            // Copies the control's inherited Font, not ZhongwenFont; only setting the font
            // property later switches the TextBox to ZhongwenFont.
            UserCalendarText.Font = this.Font;
            this.MouseEnter += new EventHandler(SkinDateTimePicker_MouseEnter);
            this.Leave += new EventHandler(SkinDateTimePicker_Leave);
            this.MouseLeave += new System.EventHandler(this.SkinDateTimePicker_MouseLeave);
            this.MouseDown += new MouseEventHandler(SkinDateTimePicker_MouseDown);
        }

        #region 属性
        /// <summary>
        /// 文本集合
        /// </summary>
        [Category("Skin"), Description("文本集合")]
        public string[] Items { get; set; }

        /// <summary>
        ///文本内容
        ///</summary>
        [Category("Skin"),
            Description("文本内容")]
        public string text
        {
            // Reads and writes the same TextBox as Text, so the two properties are
            // interchangeable.
            get
            {
                return UserCalendarText.Text;
            }
            set
            {

                UserCalendarText.Text = value;


            }
        }
        /// <summary>
        ///文本内容
        ///</summary>
        [Category("Skin"),
        Description("文本内容")]
        public override string Text
        {
            get
            {
                return UserCalendarText.Text;
            }
            set
            {

                UserCalendarText.Text = value;

            }
        }

        /// <summary>
        /// The setter is not run for this default, so autoChangeWidth starts false and the TextBox
        /// keeps its designer visibility.
        /// </summary>
        private ComboBoxStyle ControlStyle = ComboBoxStyle.DropDown;
        private bool autoChangeWidth;
        /// <summary>
        /// 控制组合框外观和功能
        /// </summary>
        [Category("Skin"),
        Description("控制组合框外观和功能")]
        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return ControlStyle;
            }
            set
            {
                ControlStyle = value;
                // ComboBoxStyle.Simple matches no case: it is stored, but the TextBox and
                // autoChangeWidth are left as they were.
                switch (value)
                {
                    case ComboBoxStyle.DropDown:
                        autoChangeWidth = true;
                        UserCalendarText.Visible = true;
                        break;
                    case ComboBoxStyle.DropDownList:
                        autoChangeWidth = false;
                        UserCalendarText.Cursor = Cursors.Arrow;
                        UserCalendarText.Visible = false;
                        // Caps further typing at the text's current length, so for example a
                        // 10-character date allows no longer entry.
                        this.UserCalendarText.MaxLength = UserCalendarText.Text.Length;
                        break;
                }
            }
        }
        private Font ZhongwenFont = new Font(Properties.Resources.DefaultFont, 9);
        /// <summary>
        /// 设置控件中文本字体
        /// </summary>
        [Category("Skin"),
        Description("设置控件中文本字体")]
        public Font font
        {
            // The TextBox font and this stored font are kept in step only through this setter.
            get { return ZhongwenFont; }
            set
            {
                ZhongwenFont = value;
                UserCalendarText.Font = value;
                this.Invalidate();
            }
        }
        int dropDownWidth = 120;
        /// <summary>
        /// 组合框宽
        /// </summary>
        [Category("Skin"),
        Description("组合框宽")]
        public int DropDownWidth
        {
            get { return dropDownWidth; }
            set { dropDownWidth = value; }
        }

        int dropDownHeight = 180;
        /// <summary>
        /// 组合框高
        /// </summary>
        [Category("Skin"),
        Description("组合框高")]
        public int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }
        #endregion

        /// <summary>
        /// Replaced by a new instance on every opening; Dispose releases whichever instance is
        /// current.
        /// </summary>
        SkinMonthCalendar calendar;

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            Graphics g = e.Graphics;

            // Passes (int)ControlState with 3 as the last argument, together with a rectangle
            // built by FromLTRB with Left 10, Top 10, Right 30 and Bottom 10.
            ImageDrawRect.DrawRect(g, ArrowBitmap, rect, Rectangle.FromLTRB(10, 10, 30, 10), (int)ControlState, 3);
            base.OnPaint(e);
        }

        #region 鼠标单击弹出层
        SkinDropDown dropDown = null;
        bool isDropDownShown = false;
        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="e"></param>
        private void SkinDateTimePicker_MouseDown(object s, MouseEventArgs e)
        {
            // The flag toggles on each click. When closing, SkinDropDownClose sets MouseNone, and
            // the next line then overrides it with MouseOver because the pointer is still over the
            // control.
            if (isDropDownShown)
            {
                isDropDownShown = false;
                SkinDropDownClose();
                ControlState = PickerState.MouseOver;
            }
            else
            {
                isDropDownShown = true;
                this.calendar = new SkinMonthCalendar(this);
                this.dropDown = new SkinDropDown(calendar);
                // Shown at a y offset of 22, the control's designer height, so the drop-down
                // appears just below the control.
                dropDown.Show(this, new Point(0, 22));
                // The Closed handler resets the flag when the drop-down closes for any reason, not
                // only through a click on this control.
                dropDown.Closed += new ToolStripDropDownClosedEventHandler(DropDown_Closed);
                ControlState = PickerState.MouseDown;
            }
            this.Invalidate();
        }
        /// <summary>
        /// 鼠标进入
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void SkinDateTimePicker_MouseEnter(object s, EventArgs e)
        {
            ControlState = PickerState.MouseOver;
            this.Invalidate();
        }
        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void SkinDateTimePicker_Leave(object s, EventArgs e)
        {
            // While the drop-down is open, the pressed look stays even after focus leaves.
            if (!isDropDownShown)
            {
                ControlState = PickerState.MouseNone;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        private void SkinDateTimePicker_MouseLeave(object s, EventArgs e)
        {
            // As with focus leave, the pressed look stays while the drop-down is open.
            if (!isDropDownShown)
            {
                ControlState = PickerState.MouseNone;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The null and IsDisposed checks mean a call before the first opening, or after the
        /// drop-down is disposed, only resets the state and repaints.
        /// </summary>
        public void SkinDropDownClose()
        {
            if (dropDown != null && !dropDown.IsDisposed)
                dropDown.Close();
            ControlState = PickerState.MouseNone;
            this.Invalidate();
        }
        /// <summary>
        /// dropDown closed
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        void DropDown_Closed(object s, ToolStripDropDownClosedEventArgs e)
        {
            isDropDownShown = false;
            ControlState = PickerState.MouseNone;
            this.Invalidate();
            // The null check skips raising the event when no handler is attached.
            if (SelectedValueChange != null)
                SelectedValueChange(this, UserCalendarText.Text);
        }
        #endregion

        #region DrowCalendarText
        TextBox UserCalendarText;
        #endregion
    }
}

/*
 * A skinned text box: a Panel hosts a SkinWaterTextBox that fills its padded area, forwards the
 * editing properties to it, and paints a bitmap frame behind it. The frame bitmap is chosen from
 * the mouse state (Normal, Hover, Pressed), with built-in resources used when no bitmap is set.
 * Mouse events from both the panel and the inner box update MouseState, and its setter invalidates
 * so OnPaint redraws. An optional icon is drawn in a 20x20 square at the right edge, and setting
 * one widens the right padding so the inner box does not cover it. When IconIsButton is set, a
 * left-button release inside that square raises IconClick.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Properties;

namespace CCWin.SkinControl
{
    [ToolboxBitmap(typeof(TextBox))]
    public class SkinTextBox:Panel
    {
        private bool iconPaddingAdded;
        private Cursor cur = Cursors.IBeam;
        private ControlState mouseState=ControlState.Normal;
        private ControlState iconMouseState = ControlState.Normal;
        private Bitmap mouseBack;//悬浮时背景框
        private Bitmap downBack;//按下背景框
        private Bitmap normlBack;//正常状态背景框
        private bool iconbutton;//Icon是否是按钮
        private Image icon;//文本框的图标
        private StopStates stopState = StopStates.NoStop;
        private IContainer components;
        private SkinWaterTextBox skinWaterTextBox;

        public SkinTextBox()
        {
            // InitializeComponent must run before NonClientColour, because that method subscribes
            // to events of the inner box created here.
            InitializeComponent();
            Init();
            NonClientColour();
            // Replaces the Black back colour set in InitializeComponent, so only the painted frame
            // shows around the inner box.
            this.BackColor = Color.Transparent;
        }

        public void Init()
        {
            // UserPaint lets OnPaint draw the frame, and double buffering keeps it from
            // flickering. ResizeRedraw repaints the whole control on resize because the frame
            // covers ClientRectangle.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }
        //判断当前输入框是否获得焦点
        public override bool Focused
        {
            get
            {
                // Reports the inner box's focus, not the panel's, and writes a console line on
                // every read.
                Console.WriteLine(("this.SkinTxt.Focused：") + (SkinTxt.Focused));
                return SkinTxt.Focused;
            }
        }
        //让当前输入框获得鼠标焦点
        public bool FocusNew()
        {
            Console.WriteLine("this.SkinTxt.Focused()");
            return SkinTxt.Focus();
        }
        //选中的文本
        public virtual string SelectedText
        {
            get { return SkinTxt.SelectedText; }
            set { SkinTxt.SelectedText = value; }
        }
        //选中文本的起始位置
        public int SelectionStart
        {
            get { return SkinTxt.SelectionStart; }
            set { SkinTxt.SelectionStart = value; }
        }
        private void NonClientColour()
        {
            // The same handlers go on the panel and on the inner box, so the frame state follows
            // the pointer over the border and over the text alike. Only the inner box gets a
            // MouseDown handler; the panel uses its OnMouseDown override instead.
            this.MouseEnter += new EventHandler(SkinTextBox_MouseEnter);
            this.MouseLeave += new EventHandler(BaseText_MouseLeave);
            this.MouseMove += new MouseEventHandler(SkinTextBox_MouseMove);
            skinWaterTextBox.MouseEnter += new EventHandler(SkinTextBox_MouseEnter);
            skinWaterTextBox.MouseLeave += new EventHandler(BaseText_MouseLeave);
            skinWaterTextBox.MouseMove += new MouseEventHandler(SkinTextBox_MouseMove);
            skinWaterTextBox.MouseDown += new MouseEventHandler(SkinTextBox_MouseDown);
        }
        private void InitializeComponent()
        {
            this.SkinTxt = new SkinWaterTextBox();
            this.SuspendLayout();
            this.SkinTxt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SkinTxt.WaterColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.SkinTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SkinTxt.Font = new System.Drawing.Font(("微软雅黑"), 9.75F);
            this.SkinTxt.Location = new System.Drawing.Point(5, 5);
            this.SkinTxt.Name = ("SkinTxt");
            this.SkinTxt.Size = new System.Drawing.Size(175, 18);
            this.SkinTxt.TabIndex = 0;
            this.SkinTxt.WaterText = "";
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.SkinTxt);
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Name = ("SkinTextBox");
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(185, 28);
            this.MinimumSize = new Size(28, 28);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Does not call the base, so the panel raises no GotFocus event from here; focus moves to
        /// the inner box in OnEnter and OnClick.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
        }

        protected void PositionTextBox()
        {
            // Adds or removes 23 pixels on the right: the 20-pixel icon plus its 3-pixel gap from
            // IconRect. For example, a right padding of 5 becomes 28 with an icon and returns to 5
            // when the icon is cleared. The iconPaddingAdded flag stops repeated calls from adding
            // it twice. Because the inner box is docked to Fill, the padding change narrows or
            // widens it.
            if (this.icon != null)
            {
                if (!iconPaddingAdded)
                {
                    this.Padding = new System.Windows.Forms.Padding(
                                                    this.Padding.Left,
                                                    this.Padding.Top,
                                                    this.Padding.Right + 23,
                                                    this.Padding.Bottom);
                    this.iconPaddingAdded = true;
                }
            }
            else if (iconPaddingAdded)
            {
                this.Padding = new Padding(
                                    this.Padding.Left,
                                    this.Padding.Top,
                                    this.Padding.Right - 23,
                                    this.Padding.Bottom);
                iconPaddingAdded = false;
            }
        }
        //文本框的图标单击事件
        public event EventHandler IconClick;

        private void OnIconClick()
        {
            if (IconClick != null)
            {
                // Raised with the panel as sender.
                this.IconClick(this, EventArgs.Empty);
            }
        }
        //获取控件文本中的最大字符数。
        [Category("行为"), Description("指定可以在编辑控件中输入的最大字符数。")]
        public int MaxLength
        {
            get { return SkinTxt.MaxLength; }
            set { SkinTxt.MaxLength = value; }
        }
        //获取或设置一个值，该值指示编辑控件的文本是否能够跨越多行。
        [Description("控件编辑控件的文本是否能够跨越多行。"), Category("行为")]
        public bool Multiline
        {
            get { return SkinTxt.Multiline; }
            set { SkinTxt.Multiline = value; }
        }
        //获取或设置指示将为单行编辑控件的密码输入显示的字符。
        [Category("行为"), Description("指示将为单行编辑控件的密码输入显示的字符。")]
        public char IsPasswordChat
        {
            get { return SkinTxt.PasswordChar; }
            set { SkinTxt.PasswordChar = value; }
        }
        //获取或设置一个值，该值指示不能更改编辑控件中的文本。
        [Description("控制能否更改编辑控件中的文本。"), Category("行为")]
        public bool ReadOnly
        {
            get { return SkinTxt.ReadOnly; }
            set { SkinTxt.ReadOnly = value; }
        }
        //获取或设置一个值，该值指示编辑控件中的文本是否以默认的密码字符显示。
        [Category("行为"), Description("指示编辑控件中的文本是否以默认的密码字符显示。")]
        public bool IsSystemPasswordChar
        {
            get { return SkinTxt.UseSystemPasswordChar; }
            set { SkinTxt.UseSystemPasswordChar = value; }
        }
        //获取或设置一个值，该值指示多行编辑控件是否自动换行。
        [Description("指示多行编辑控件是否自动换行。"), Category("行为")]
        public bool WordWrap
        {
            get { return SkinTxt.WordWrap; }
            set { SkinTxt.WordWrap = value; }
        }
        //显示文本的字体。
        [Category("外观"), Description("用于显示控件中文本的字体。")]
        public Font Font
        {
            // Font is declared without override, so it hides Control.Font: code that holds this
            // control as a Control reads and sets the panel's own font, not the inner box's.
            // ForeColor below behaves the same way.
            get { return SkinTxt.Font; }
            set { SkinTxt.Font = value; }
        }
        //显示文本的颜色。
        [Category("外观"), Description("此组件的前景色，用于显示文本。")]
        public Color ForeColor
        {
            get { return SkinTxt.ForeColor; }
            set { SkinTxt.ForeColor = value; }
        }
        [Category("外观"), Description("多行编辑中的文本行，作为字符串值的数组。")]
        public string[] Lines
        {
            get { return SkinTxt.Lines; }
            set { SkinTxt.Lines = value; }
        }
        [Category("外观"), Description("指示对于多行编辑控件，将为此控件显示哪些滚动条。")]
        public ScrollBars ScrollBars
        {
            get { return SkinTxt.ScrollBars; }
            set { SkinTxt.ScrollBars = value; }
        }
        [Description("指示应该如何对齐编辑控件的文本。"), Category("外观")]
        public HorizontalAlignment TextAlign
        {
            get { return SkinTxt.TextAlign; }
            set { SkinTxt.TextAlign = value; }
        }
        /// <summary>
        /// Text is an override, so every reference type reaches the inner box. The attributes keep
        /// it visible in the designer and serialized into generated code.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return SkinTxt.Text; }
            set { SkinTxt.Text = value; }
        }
        [Description("水印文字"),Category("Skin")]
        public string WaterText
        {
            get { return SkinTxt.WaterText; }
            set { SkinTxt.WaterText = value; }
        }
        [Description("水印颜色"), Category("Skin")]
        public Color WaterColor
        {
            get { return SkinTxt.WaterColor; }
            set { SkinTxt.WaterColor = value; }
        }
        //文本框状态
        [Description("停止当前状态"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Category("Skin")]
        public StopStates StopState
        {
            get { return this.stopState; }
            set
            {
                // OnPaint reads this value, so setting it repaints at once.
                this.stopState = value; Invalidate();
            }
        }
        /// <summary>
        /// With Content serialization, the designer writes out the inner box's own property values.
        /// </summary>
        [Category("TextBox"), Description("透明水印文本框。"),DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SkinWaterTextBox SkinTxt
        {
            get
            {
                return this.skinWaterTextBox;
            }
            set
            {
                this.skinWaterTextBox = value;
            }
        }
        //悬浮背景
        [Description("悬浮时背景框。")]
        [Category("Skin")]
        public Bitmap MouseBack
        {
            get { return mouseBack; }
            set { if (mouseBack != value) { mouseBack = value; Invalidate(); } }
        }
        //正常状态背景
        [Description("正常状态时背景框。")]
        [Category("Skin")]
        public Bitmap NormlBack
        {
            get { return normlBack; }
            set { if (normlBack != value) { normlBack = value; Invalidate(); } }
        }
        //点击背景
        [Category("Skin")]
        [Description("按下时背景框。")]
        public Bitmap DownBack
        {
            get { return downBack; }
            set
            {
                if (downBack != value)
                {
                    downBack = value;
                    Invalidate();
                }
            }
        }
        [Description("文本框的图标")]
        [Category("Skin")]
        public Image Icon
        {
            get { return icon; }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    // Repaints only the icon square. PositionTextBox then adjusts the padding so
                    // the inner box clears the icon.
                    this.Invalidate(IconRect);
                    this.PositionTextBox();
                }
            }
        }
        //文本框的图标是否是按钮
        [Description("文本框的图标是否是按钮")]
        [Category("Skin")]
        public bool IconIsButton
        {
            // Needs no repaint: it is only checked in the mouse handlers for the hand cursor, the
            // pressed icon offset and IconClick.
            get { return iconbutton; }
            set { iconbutton = value; }
        }
        //定义鼠标的样式
        public override Cursor Cursor
        {
            // Backed by a field rather than the base property. OnMouseMove switches it between
            // Hand and IBeam.
            get { return this.cur; }
            set { this.cur = value; }
        }
        //textbox的鼠标状态
        public ControlState MouseState
        {
            get { return mouseState; }
            set
            {
                this.mouseState = value; Invalidate();
            }
        }
        //icon按钮的鼠标状态
        public ControlState IconMouseState
        {
            get { return iconMouseState; }
            set
            {
                this.iconMouseState = value; Invalidate();
            }
        }
        //文本框图标位置
        protected Rectangle IconRect
        {
            get
            {
                // A 20x20 square, 3 pixels in from the right edge and centred vertically. At the
                // default 185x28 it sits at (162, 4).
                return new Rectangle(
                                                       base.Width - 20 - 3,
                                                       (base.Height - 20) / 2,
                                                       20,
                                                       20);
            }
        }

        protected void BaseText_MouseLeave(object sender, EventArgs e)
        {
            this.MouseState = ControlState.Normal;
            Invalidate();
        }

        //鼠标放上去时
        private void SkinTextBox_MouseEnter(object sender, EventArgs e)
        {
            MouseState = ControlState.Hover;
            Invalidate();
        }
        //鼠标按下时
        private void SkinTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.MouseState = ControlState.Pressed;
                this.Invalidate();
            }
        }
        //鼠标移动时
        private void SkinTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            // While the inner box has focus, moving the pointer keeps the pressed frame instead of
            // dropping back to the hover frame.
            if (this.SkinTxt.Focused)
            {
                this.MouseState = ControlState.Pressed;
                return;
            }
            this.MouseState = ControlState.Hover;
        }
        //获得焦点事件
        protected override void OnEnter(EventArgs e)
        {
            // Sends focus straight to the inner box when the panel is entered, so typing always
            // reaches the text.
            SkinTxt.Focus();
            base.OnEnter(e);
        }
        //单击事件
        protected override void OnClick(EventArgs e)
        {
            SkinTxt.Focus();
            base.OnClick(e);
        }
        //大小改变时
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Height decides Multiline on each resize, replacing any earlier value of that
            // property: at the default 28 pixels or less the box is single-line, and anything
            // taller makes it multiline.
            if (base.Height <= 28)
            {
                this.SkinTxt.Multiline = false;
            }
            else
            {
                this.SkinTxt.Multiline = true;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Each frame bitmap falls back when unset: hover uses MouseBack or
            // Resources.InputMouse, normal uses NormlBack or Resources.Inputnormal, and pressed
            // uses DownBack or else the hover bitmap.
            Bitmap bitmapTemp = (!(this.MouseBack == null)) ? this.MouseBack : Resources.InputMouse;
            Bitmap bitmapTemp2 = (!(this.NormlBack == null)) ? this.NormlBack : Resources.Inputnormal;
            if (this.StopState != StopStates.NoStop)
            {
                // Writes the field rather than MouseState, so painting does not trigger another
                // Invalidate. The stored state keeps this value after StopState returns to NoStop,
                // until the next mouse event changes it.
                this.mouseState = (ControlState)this.StopState;
            }
            Bitmap bitmap = (this.DownBack == null) ? bitmapTemp : this.DownBack;
            Bitmap backBitmap;
            if (this.mouseState == ControlState.Pressed)
            {
                backBitmap = bitmap;
            }
            else if (this.mouseState == ControlState.Hover)
            {
                backBitmap = bitmapTemp;
            }
            else
            {
                backBitmap = bitmapTemp2;
            }
            if (backBitmap != null)
            {
                DrawHelper.RendererBackground(graphics, this.ClientRectangle, backBitmap, true);
            }
            if (this.icon != null)
            {
                Rectangle rect = this.IconRect;
                if (this.iconMouseState == ControlState.Pressed)
                {
                    // Shifts the pressed icon one pixel down and to the right, so it looks pushed
                    // in.
                    rect.X++;
                    rect.Y++;
                }
                graphics.DrawImage(this.icon, rect, 0, 0, this.icon.Width, this.icon.Height, GraphicsUnit.Pixel);
            }
        }
        //在边框的区域鼠标悬浮时
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.MouseState = ControlState.Hover;
            this.Invalidate();
        }

        //每当鼠标在控件边框上移动时触发
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The hand cursor appears only over the icon square, and only when an icon exists and
            // acts as a button.
            if (this.icon != null && this.IconRect.Contains(e.Location) && this.iconbutton)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.IBeam;
            }
        }

        //每当鼠标在控件边框上按下时触发
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // A press on the icon marks the icon as pressed, and the whole frame also turns
                // pressed wherever the left button goes down.
                if (this.icon != null && this.iconbutton && this.IconRect.Contains(e.Location))
                {
                    this.IconMouseState = ControlState.Pressed;
                }
                this.MouseState = ControlState.Pressed;
                this.Invalidate();
            }
        }
        //每当鼠标在控件边框上弹起时触发
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.icon != null && this.iconbutton)
            {
                // Releasing any button resets the icon to hover. IconClick fires for a left-button
                // release inside the icon square; where the press happened is not checked.
                this.IconMouseState = ControlState.Hover;
                if (e.Button == MouseButtons.Left && this.IconRect.Contains(e.Location))
                {
                    this.OnIconClick();
                }
            }
        }

        //每当鼠标离开边框时触发
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the border returns the frame to normal, even if the inner box still has
            // focus.
            this.MouseState = ControlState.Normal;
            this.Invalidate();
        }

        //销毁控件
        protected override void Dispose(bool disposing)
        {
            // The base Dispose also disposes child controls, which includes the inner box.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Extends the standard tab control with skin settings: colors, tab and arrow images, a per-page
 * close button, image and text layout, and an optional slide animator. Most settings live in
 * private fields. Their property setters call Invalidate so the control repaints with the new
 * value. The closing and closed events keep their handlers in private delegate fields, updated
 * with a lock-free compare-and-swap loop. The up-down button paint event uses the base Events list
 * instead. The constructor fills in every default, calls SetTabStyles, and then forces fixed-size
 * tabs of 70 by 36 pixels.
 */
using CCWin.SkinControl;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Tab控件，效果同属性页差不多。
    /// </summary>
    [ToolboxBitmap(typeof(TabControl)), Designer(typeof(global::SkinTabDesign.SkinTabControlDesigner))]
    public partial class SkinTabControl : TabControl
    {
        // 字段
        private UpDownButtonWindow upDownButtonWindow;
        /// <summary>
        /// The page and arrow base colors and border colors start with identical values in the
        /// constructor, but each can diverge independently afterwards.
        /// </summary>
        private Color pageBaseColor;
        private Color arrowBaseColor;
        private Color controlBackColor;
        private Color pageBorderColor;
        private Color arrowBorderColor;
        private Color arrowColor;
        private ePageImagePosition imagePosition;
        private System.Drawing.ContentAlignment pageTextAlign;
        private int cornerRadius;
        private int imageTextSpace;
        /// <summary>
        /// This is a shared static key into each instance's base Events list. Handlers for
        /// PaintUpDownButton are stored there and not in a dedicated field.
        /// </summary>
        private static readonly object PaintUpDownButtonEventKey = new object();
        private DrawStyle drawType;
        private bool itemStretch;
        private Size imageSize;
        private bool pagePalace;
        private Rectangle pageBackRectangle;
        private bool animationStart;
        /// <summary>
        /// This field starts as Rectangle.Empty in the constructor.
        /// </summary>
        private Rectangle PageArrowRect;
        private bool IsArrowPressed;
        /// <summary>
        /// These are the backing delegates for TabePageClosed and TabePageClosing. They are null
        /// while nobody is subscribed, and they are replaced only through the CompareExchange loops
        /// in the event accessors.
        /// </summary>
        private ClosedTabePageHandler tabPageClosedHandler;
        private ClosingTabePageHandler tabPageClosingHandler;
        /// <summary>
        /// This field is created on first use by GetAnimator, so reading or writing Interval is
        /// enough to bring it into existence.
        /// </summary>
        private SkinAnimator animator;
        private bool icoStateSwitch;
        private Point imageTextOffset;
        /// <summary>
        /// This field defaults to a 12 by 12 box offset by 2 pixels. It is exposed through
        /// CloseRect.
        /// </summary>
        private Rectangle closeButtonRect;
        private bool closeButtonOnRight;
        private bool pageCloseVisible;
        private Image hoverCloseImage;
        private Image normalCloseImage;
        private Image headBackImage;
        private bool headPalace;
        private Rectangle headBackRectangle;
        private Image pageArrowHoverImage;
        private Image pageArrowDownImage;
        private bool pageArrowVisible;
        private bool pageArrowPalace;
        private Rectangle pageArrowRectangle;
        private Color pageNormalTxtColor;
        private Color pageHoverTxtColor;
        private Color pageDownTxtColor;
        private Image pageNormalImage;
        private Image pageHoverImage;
        private Image pageDownImage;
        private Rectangle HoveredCloseRect;
        /// <summary>
        /// HotTabIndex and closeHoverTabIndex both start at -1, which is not a valid tab index.
        /// </summary>
        private int HotTabIndex;
        private int closeHoverTabIndex;
        private Point MouseLocation;

        // 事件

        [Category("关闭操作"), Description("TabPage容器关闭后。")]
        public event ClosedTabePageHandler TabePageClosed
        {
            // The add accessor snapshots the handler field, builds a combined delegate, and swaps
            // it in only if the field still equals the snapshot. If another thread changed the
            // field in between, CompareExchange returns the newer value, the loop retries with it,
            // and no subscription is lost.
            add
            {
                ClosedTabePageHandler previous;
                ClosedTabePageHandler current = this.tabPageClosedHandler;
                do
                {
                    previous = current;
                    ClosedTabePageHandler updated = (ClosedTabePageHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<ClosedTabePageHandler>(ref this.tabPageClosedHandler, updated, previous);
                }
                while (current != previous);
            }
            // The remove accessor mirrors add. Delegate.Remove drops the last occurrence of the
            // value. If the value is not subscribed, the same delegate comes back and the swap is
            // a no-op. Removing the only handler leaves the field null.
            remove
            {
                ClosedTabePageHandler previous;
                ClosedTabePageHandler current = this.tabPageClosedHandler;
                do
                {
                    previous = current;
                    ClosedTabePageHandler updated = (ClosedTabePageHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<ClosedTabePageHandler>(ref this.tabPageClosedHandler, updated, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// This event uses the same lock-free add and remove pattern as TabePageClosed, applied to
        /// its own field.
        /// </summary>
        [Category("关闭操作"), Description("TabPage容器关闭前。")]
        public event ClosingTabePageHandler TabePageClosing
        {
            add
            {
                ClosingTabePageHandler previous;
                ClosingTabePageHandler current = this.tabPageClosingHandler;
                do
                {
                    previous = current;
                    ClosingTabePageHandler updated = (ClosingTabePageHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<ClosingTabePageHandler>(ref this.tabPageClosingHandler, updated, previous);
                }
                while (current != previous);
            }
            remove
            {
                ClosingTabePageHandler previous;
                ClosingTabePageHandler current = this.tabPageClosingHandler;
                do
                {
                    previous = current;
                    ClosingTabePageHandler updated = (ClosingTabePageHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<ClosingTabePageHandler>(ref this.tabPageClosingHandler, updated, previous);
                }
                while (current != previous);
            }
        }
        /// <summary>
        /// 用于OnTabePageClosed事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTabePageClosed(TabPageEventArgs e)
        {
            // The field is null when there are no subscribers, so it is checked before invocation.
            // Every subscribed handler receives this control as the sender.
            if (this.tabPageClosedHandler != null)
            {
                this.tabPageClosedHandler(this, e);
            }
        }

        /// <summary>
        /// 用于TabePageClosing事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnTabePageClosing(TabPageEventArgs e)
        {
            // All closing handlers run in subscription order with the same event args instance, so
            // a later handler sees whatever earlier ones did to it.
            if (this.tabPageClosingHandler != null)
            {
                this.tabPageClosingHandler(this, e);
            }
        }

        /// <summary>
        /// Storing the handler in base.Events means no delegate field is allocated per control. The
        /// list itself is per instance even though the key is static.
        /// </summary>
        public event UpDownButtonPaintEventHandler PaintUpDownButton
        {
            add
            {
                base.Events.AddHandler(PaintUpDownButtonEventKey, value);
            }
            remove
            {
                base.Events.RemoveHandler(PaintUpDownButtonEventKey, value);
            }
        }

        /// <summary>
        /// The constructor sets defaults. Image-based drawing is the starting mode, the close
        /// button sits on the right but stays hidden until PageCloseVisble is set, and the images
        /// come from the library's embedded resources.
        /// </summary>
        public SkinTabControl()
        {
            this.drawType = DrawStyle.Img;
            this.pageBaseColor = Color.FromArgb(0xa6, 0xde, 0xff);
            this.arrowBaseColor = Color.FromArgb(0xa6, 0xde, 0xff);
            this.pageBorderColor = Color.FromArgb(0x17, 0xa9, 0xfe);
            this.arrowBorderColor = Color.FromArgb(0x17, 0xa9, 0xfe);
            this.arrowColor = Color.FromArgb(0, 0x4f, 0x7d);
            this.pageNormalTxtColor = Color.Black;
            this.pageHoverTxtColor = Color.Black;
            this.pageDownTxtColor = Color.Black;
            this.controlBackColor = Color.Transparent;
            this.pageTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // This default matches the 12 by 12 size of the close button rectangle described under
            // CloseRect.
            this.closeButtonRect = new Rectangle(2, 2, 12, 12);
            this.closeButtonOnRight = true;
            // The normal and hover close images are loaded from resources here, so PageCloseNormal
            // and PageCloseHover are non-null unless a caller sets them to null.
            this.normalCloseImage = (Image)global::CCWin.Properties.Resources.M_CloseNormal;
            this.hoverCloseImage = (Image)global::CCWin.Properties.Resources.M_CloseHover;
            this.pageArrowDownImage = (Image)global::CCWin.Properties.Resources.skin1;
            this.imageTextOffset = new Point(0, 0);
            this.pageDownImage = (Image)global::CCWin.Properties.Resources.skin;
            this.pageHoverImage = (Image)global::CCWin.Properties.Resources.skin1;
            this.pageArrowHoverImage = (Image)global::CCWin.Properties.Resources.skin;
            // The page back and head back rectangles share the same default of 10 on each value.
            // The arrow rectangle uses 4.
            this.pageBackRectangle = new Rectangle(10, 10, 10, 10);
            this.headBackRectangle = new Rectangle(10, 10, 10, 10);
            this.pageArrowRectangle = new Rectangle(4, 4, 4, 4);
            this.pageArrowVisible = true;
            this.cornerRadius = 6;
            this.imageTextSpace = 4;
            this.PageArrowRect = Rectangle.Empty;
            this.closeHoverTabIndex = -1;
            this.HotTabIndex = -1;
            this.imageSize = new Size(20, 20);
            // SetTabStyles is called before the size settings below are applied.
            this.SetTabStyles();
            // With TabSizeMode.Fixed, every tab header takes the ItemSize given next: 70 pixels
            // wide and 0x24, or 36, pixels high, regardless of its text.
            base.SizeMode = TabSizeMode.Fixed;
            base.ItemSize = new Size(70, 0x24);
            base.BackColor = Color.Transparent;
        }
        /// <summary>
        /// This method lazily builds the animator with a horizontal slide, a time coefficient of 2,
        /// and full-frame animation. Later calls return the same instance until SetAnimator
        /// replaces it.
        /// </summary>
        private SkinAnimator GetAnimator()
        {
            if (this.animator == null)
            {
                this.animator = new SkinAnimator();
                this.animator.AnimationType = AnimationType.HorizSlide;
                this.animator.DefaultAnimation.TimeCoeff = 2f;
                this.animator.DefaultAnimation.AnimateOnlyDifferences = false;
            }
            return this.animator;
        }

        /// <summary>
        /// This replaces the cached animator. Passing null makes the next GetAnimator call build a
        /// fresh one with the default settings.
        /// </summary>
        private void SetAnimator(SkinAnimator value)
        {
            this.animator = value;
        }

        // 属性
        /// <summary>
        /// 是否开启Tab图标三效状态切换
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(bool), "false"), Description("是否开启Tab图标三效状态切换")]
        public bool IcoStateSwitch
        {
            get
            {
                return this.icoStateSwitch;
            }
            set
            {
                this.icoStateSwitch = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 帧之间时间间隔
        /// </summary>
        [Category("Skin"), DefaultValue(10), Description("帧之间时间间隔（MS）")]
        public int Interval
        {
            get
            {
                return this.GetAnimator().Interval;
            }
            set
            {
                // The write happens only when the value differs. Each GetAnimator call here
                // returns the same instance, so the comparison and the assignment touch one
                // animator.
                if (this.GetAnimator().Interval != value)
                {
                    this.GetAnimator().Interval = value;
                }
            }
        }
        /// <summary>
        /// Page图标文本整体偏移
        /// </summary>
        [Category("Page"),Description("Page图标文本整体偏移。")]
        public Point ImgTxtOffset
        {
            get
            {
                return this.imageTextOffset;
            }
            set
            {
                // The offset shifts the icon and text together. Invalidate makes the new position
                // appear on the next paint.
                this.imageTextOffset = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Page关闭按钮的矩形
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮的位置及大小。")]
        public Rectangle CloseRect
        {
            get
            {
                return this.closeButtonRect;
            }
            set
            {
                // No validation is applied, so any rectangle, including an empty one, is stored as
                // given.
                this.closeButtonRect = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// 页面关闭按钮放置的位置。
        /// </summary>
        [DefaultValue(typeof(bool), "true"), Category("PageClose"), Description("Page关闭按钮位置是否在右。")]
        public bool PageCloseLeftToRight
        {
            get
            {
                return this.closeButtonOnRight;
            }
            set
            {
                // True keeps the close button on the right, which is also the constructor default.
                // Repaint happens only on an actual change.
                if (this.closeButtonOnRight != value)
                {
                    this.closeButtonOnRight = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 是否显示页面关闭按钮
        /// </summary>
        [DefaultValue(typeof(bool), "false"), Category("PageClose"), Description("Page是否开启关闭按钮")]
        public bool PageCloseVisble
        {
            get
            {
                return this.pageCloseVisible;
            }
            set
            {
                // The close button is hidden by default because pageCloseVisible is never set in
                // the constructor. Invalidate runs only when the flag flips.
                if (this.pageCloseVisible != value)
                {
                    this.pageCloseVisible = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 页面关闭按钮的悬浮图像
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮悬浮时图像")]
        public Image PageCloseHover
        {
            get
            {
                return this.hoverCloseImage;
            }
            set
            {
                this.hoverCloseImage = value;
                // Invalidate(true) also invalidates child controls, so open tab pages repaint
                // along with the headers.
                this.Invalidate(true);
            }
        }
        /// <summary>
        /// 页面关闭按钮的默认图像
        /// </summary>
        [Category("PageClose"), Description("Page关闭按钮默认图像")]
        public Image PageCloseNormal
        {
            get
            {
                return this.normalCloseImage;
            }
            set
            {
                this.normalCloseImage = value;
                this.Invalidate(true);
            }
        }
        /// <summary>
        /// Tab中图标和文本之间的间隔
        /// </summary>
        [Category("Page"), DefaultValue(typeof(int), "4"), Description("选项卡文本与图标之间的间隙")]
        public int ImgTxtSpace
        {
            get
            {
                return this.imageTextSpace;
            }
            set
            {
                // Any integer is accepted, including negative values.
                this.imageTextSpace = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// page绘画的模式
        /// </summary>
        [Category("Page"), DefaultValue(typeof(DrawStyle), "1"), Description("选项卡标签的绘画模式")]
        public DrawStyle DrawType
        {
            get
            {
                return this.drawType;
            }
            set
            {
                // This setter skips the repaint when the same style is assigned again.
                if (this.drawType != value)
                {
                    this.drawType = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// 是否开启自动拉伸,只对上或下对齐TAB有效
        /// </summary>
        [DefaultValue(typeof(bool), "false"), Category("Page"), Description("选项卡标签大小是否可以自动拉伸")]
        public bool ItemStretch
        {
            get
            {
                return this.itemStretch;
            }
            set
            {
                // Enabling stretch is refused unless Alignment is Top or Bottom. For example, with
                // Alignment Left and value true, a message box appears and itemStretch keeps its
                // old value. Setting false is always stored.
                if (((base.Alignment != TabAlignment.Top) && (base.Alignment != TabAlignment.Bottom)) && value)
                {
                    MessageBox.Show("只支持Top 和 Bottom 对齐方式，该属性无效！", "注意", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    this.itemStretch = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Page上图标的大小
        /// </summary>
        [Category("Page"), DefaultValue(typeof(Size), "20,20"), Description("选项卡上图标的大小")]
        public Size ImgSize
        {
            get
            {
                return this.imageSize;
            }
            set
            {
                // Size compares by value, so assigning an equal width and height does not repaint.
                if (this.imageSize != value)
                {
                    this.imageSize = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// This property hides the base TabPages property but returns the same base collection.
        /// </summary>
        public TabControl.TabPageCollection TabPages
        {
            get
            {
                return base.TabPages;
            }
        }

    }
}

/*
 * Exposes the skinned tab control's appearance settings to the designer: header, page and arrow
 * images, nine-grid flags and rectangles, per-state text colors, corner radius, alignment and
 * animation. Each setter writes a backing field held elsewhere in the partial class and then calls
 * either InvalidateControl or InvalidateControlAndChildren with true. Some setters compare with
 * the old value first and skip that call when nothing changed; the rectangle setters always make
 * it. AnimatorType only takes effect while AnimationStart is true, so the order in which these two
 * are assigned matters.
 */
namespace CCWin.SkinControl
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public partial class SkinTabControl : TabControl
    {
        /// <summary>
        /// Header background image. The setter has no equality check, so assigning the same image
        /// again still calls InvalidateControl, and it passes only this control, not its children.
        /// </summary>
        [Category("Head")]
        [Description("标签背景")]
        public Image HeadBack
        {
            get
            {
                return this.headBackImage;
            }
            set
            {
                this.headBackImage = value;
                InvalidateControl(this);
            }
        }

        /// <summary>
        /// Turns nine-grid drawing on or off for the header. The setter compares first, so
        /// reassigning the current value calls nothing.
        /// </summary>
        [Category("Head")]
        [DefaultValue(typeof(bool), "false")]
        [Description("Head是否开启九宫绘图")]
        public bool HeadPalace
        {
            get
            {
                return this.headPalace;
            }
            set
            {
                if (this.headPalace != value)
                {
                    this.headPalace = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// Margins used for the header's nine-grid drawing. The designer default is 10 on all four
        /// sides.
        /// </summary>
        [Category("Head")]
        [DefaultValue(typeof(Rectangle), "10,10,10,10")]
        [Description("Head九宫绘画区域")]
        public Rectangle HeadBackRectangle
        {
            get
            {
                return this.headBackRectangle;
            }
            set
            {
                // The field is written only when AreRectanglesDifferent says the value changed.
                if (AreRectanglesDifferent(this.headBackRectangle, value))
                {
                    this.headBackRectangle = value;
                }

                // This call sits outside the if, so even an identical rectangle still calls
                // InvalidateControl.
                InvalidateControl(this);
            }
        }

        /// <summary>
        /// Same change-checked pattern as HeadPalace, applied to the page area.
        /// </summary>
        [Category("Page")]
        [DefaultValue(typeof(bool), "false")]
        [Description("Page是否开启九宫绘图")]
        public bool PagePalace
        {
            get
            {
                return this.pagePalace;
            }
            set
            {
                if (this.pagePalace != value)
                {
                    this.pagePalace = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// Same store-if-different, invalidate-always pattern as HeadBackRectangle, applied to the
        /// page area.
        /// </summary>
        [Category("Page")]
        [Description("Page九宫绘画区域")]
        [DefaultValue(typeof(Rectangle), "10,10,10,10")]
        public Rectangle PageBackRectangle
        {
            get
            {
                return this.pageBackRectangle;
            }
            set
            {
                if (AreRectanglesDifferent(this.pageBackRectangle, value))
                {
                    this.pageBackRectangle = value;
                }

                InvalidateControl(this);
            }
        }

        /// <summary>
        /// Unlike the Head properties, the arrow images call InvalidateControlAndChildren with
        /// true, so child controls are included in the call.
        /// </summary>
        [Category("PageArrow")]
        [Description("PageArrow菜单箭头悬浮时背景")]
        public Image PageArrowHover
        {
            get
            {
                return this.pageArrowHoverImage;
            }
            set
            {
                this.pageArrowHoverImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageArrow")]
        [Description("PageArrow菜单箭头按下时背景")]
        public Image PageArrowDown
        {
            get
            {
                return this.pageArrowDownImage;
            }
            set
            {
                this.pageArrowDownImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// There is no change check here, so every assignment, even of the same value, calls
        /// InvalidateControlAndChildren. The default is true.
        /// </summary>
        [Category("PageArrow")]
        [DefaultValue(true)]
        [Description("PageArrow菜单箭头是否显示")]
        public bool PageArrowVisble
        {
            get
            {
                return this.pageArrowVisible;
            }
            set
            {
                this.pageArrowVisible = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// Unlike the arrow images and the visibility flag, this flag calls only InvalidateControl
        /// and only when the value actually changes.
        /// </summary>
        [Category("PageArrow")]
        [Description("PageArrow是否开启九宫绘图")]
        [DefaultValue(typeof(bool), "false")]
        public bool PageArrowPalace
        {
            get
            {
                return this.pageArrowPalace;
            }
            set
            {
                if (this.pageArrowPalace != value)
                {
                    this.pageArrowPalace = value;
                    InvalidateControl(this);
                }
            }
        }

        /// <summary>
        /// The designer default of 4 on each side is smaller than the 10 used by the Head and Page
        /// rectangles. The invalidation is unconditional, as in the other rectangle setters.
        /// </summary>
        [Category("PageArrow")]
        [DefaultValue(typeof(Rectangle), "4,4,4,4")]
        [Description("PageArrow九宫绘画区域")]
        public Rectangle PageArrowRectangle
        {
            get
            {
                return this.pageArrowRectangle;
            }
            set
            {
                if (AreRectanglesDifferent(this.pageArrowRectangle, value))
                {
                    this.pageArrowRectangle = value;
                }

                InvalidateControl(this);
            }
        }

        /// <summary>
        /// There is one text color per tab state: normal, hover and pressed. Each color defaults to
        /// black, and each setter calls InvalidateControlAndChildren without comparing values.
        /// </summary>
        [Category("PageTxt")]
        [Description("Page标签默认时字体色")]
        [DefaultValue(typeof(Color), "0,0,0")]
        public Color PageNormlTxtColor
        {
            get
            {
                return this.pageNormalTxtColor;
            }
            set
            {
                this.pageNormalTxtColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageTxt")]
        [DefaultValue(typeof(Color), "0,0,0")]
        [Description("Page标签悬浮时字体色")]
        public Color PageHoverTxtColor
        {
            get
            {
                return this.pageHoverTxtColor;
            }
            set
            {
                this.pageHoverTxtColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageTxt")]
        [Description("Page标签按下时字体色")]
        [DefaultValue(typeof(Color), "0,0,0")]
        public Color PageDownTxtColor
        {
            get
            {
                return this.pageDownTxtColor;
            }
            set
            {
                this.pageDownTxtColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// These are background images for the normal, hover and pressed tab states. Each setter
        /// stores the image as given, including null, and calls InvalidateControlAndChildren.
        /// </summary>
        [Category("PageBack")]
        [Description("Page标签默认背景")]
        public Image PageNorml
        {
            get
            {
                return this.pageNormalImage;
            }
            set
            {
                this.pageNormalImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageBack")]
        [Description("Page标签悬浮时背景")]
        public Image PageHover
        {
            get
            {
                return this.pageHoverImage;
            }
            set
            {
                this.pageHoverImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageBack")]
        [Description("Page标签按下时背景")]
        public Image PageDown
        {
            get
            {
                return this.pageDownImage;
            }
            set
            {
                this.pageDownImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// Tab corner radius. The designer default is 6.
        /// </summary>
        [Category("Page")]
        [Description("选项卡的圆角弧度")]
        [DefaultValue(typeof(int), "6")]
        public int Radius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                // Values below 1 are raised to 1, so 0 or -5 both store 1, while 6 stays 6. There
                // is no upper limit.
                if (value < 1)
                {
                    value = 1;
                }

                this.cornerRadius = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// Sets how a tab's image is placed relative to its text. The designer default is Overlay.
        /// </summary>
        [Category("Page")]
        [Description("指定选项卡上图像与文本的对齐方式")]
        [DefaultValue(typeof(ePageImagePosition), "Overlay")]
        public ePageImagePosition PageImagePosition
        {
            get
            {
                return this.imagePosition;
            }
            set
            {
                this.imagePosition = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// Sets the alignment of the tab caption text. The designer default is MiddleCenter.
        /// </summary>
        [Category("Page")]
        [Description("将在选项卡标签上显示的文本的对齐方式")]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment PageTextAlign
        {
            get
            {
                return this.pageTextAlign;
            }
            set
            {
                this.pageTextAlign = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// This value has no field of its own. The getter asks GetAnimator for the animator each
        /// time and reads its type through GetAnimationType.
        /// </summary>
        [Category("Skin")]
        [Description("动画效果控制")]
        public AnimationType AnimatorType
        {
            get
            {
                return GetAnimationType(this.GetAnimator());
            }
            set
            {
                // While AnimationStart is false, assignments are dropped rather than stored for
                // later. AnimationStart must therefore be set to true before this property for a
                // chosen type to apply.
                if (!this.AnimationStart)
                {
                    return;
                }

                // SetAnimationType is called only when the requested type differs from the
                // animator's current one.
                if (value != GetAnimationType(this.GetAnimator()))
                {
                    SetAnimationType(this.GetAnimator(), value);
                }
            }
        }

        /// <summary>
        /// Turns the animated page-switch effect on or off. The default is false, and it gates
        /// whether AnimatorType can be changed.
        /// </summary>
        [Category("Skin")]
        [DefaultValue(typeof(bool), "false")]
        [Description("是否开启动画切换效果")]
        public bool AnimationStart
        {
            get
            {
                return this.animationStart;
            }
            set
            {
                // The setter only updates the flag. It does not call any invalidation method and
                // does not touch the animator.
                if (this.animationStart != value)
                {
                    this.animationStart = value;
                }

            }
        }

        /// <summary>
        /// Base background color for tab labels. The designer default is 166, 222, 255.
        /// </summary>
        [Category("Page")]
        [Description("选项卡标签的背景色")]
        [DefaultValue(typeof(Color), "166, 222, 255")]
        public Color PageBaseColor
        {
            get
            {
                return this.pageBaseColor;
            }
            set
            {
                this.pageBaseColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// The getter and setter use controlBackColor instead of the base BackColor. The designer
        /// default is Transparent.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(typeof(Color), "Transparent")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Color BackColor
        {
            get
            {
                return this.controlBackColor;
            }
            set
            {
                // Only the local field is written; base.BackColor is left as it was.
                this.controlBackColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// This is a straight pass-through to the base property. The override exists to apply the
        /// Browsable and serialization attributes, so the value shows in the property grid and is
        /// written by the designer.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// This is a pass-through as well, with the same attributes as BackgroundImage so that the
        /// layout is shown and serialized alongside it.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Tab border color. The designer default is 23, 169, 254.
        /// </summary>
        [Category("Page")]
        [Description("边框颜色")]
        [DefaultValue(typeof(Color), "23, 169, 254")]
        public Color PageBorderColor
        {
            get
            {
                return this.pageBorderColor;
            }
            set
            {
                this.pageBorderColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// The three arrow colors (fill, border and base) each call InvalidateControlAndChildren on
        /// every assignment, without comparing values.
        /// </summary>
        [Category("Arrow")]
        [DefaultValue(typeof(Color), "0, 79, 125")]
        [Description("左右选项卡的箭头颜色")]
        public Color ArrowColor
        {
            get
            {
                return this.arrowColor;
            }
            set
            {
                this.arrowColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("Arrow")]
        [DefaultValue(typeof(Color), "23, 169, 254")]
        [Description("左右选项卡的箭头边框颜色")]
        public Color ArrowBorderColor
        {
            get
            {
                return this.arrowBorderColor;
            }
            set
            {
                this.arrowBorderColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Description("左右选项卡的箭头背景色")]
        [Category("Arrow")]
        [DefaultValue(typeof(Color), "166, 222, 255")]
        public Color ArrowBaseColor
        {
            get
            {
                return this.arrowBaseColor;
            }
            set
            {
                this.arrowBaseColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        /// <summary>
        /// Gives callers in the same assembly the handle returned by FindUpDownHandle.
        /// </summary>
        internal IntPtr GetUpDownHandle()
        {
            return FindUpDownHandle();
        }

        /// <summary>
        /// Enlarges the base display area by 4 pixels on every side. TabControl positions its pages
        /// within DisplayRectangle, so pages end up larger than in the standard layout.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rectangle = base.DisplayRectangle;
                // Worked example: a base rectangle of (4, 24, 192, 172) becomes (0, 20, 200, 180).
                // Left and Top each drop by 4, while Width and Height each grow by 8 so that both
                // opposite edges move outward.
                return new Rectangle(rectangle.Left - 4, rectangle.Top - 4, rectangle.Width + 8, rectangle.Height + 8);
            }
        }
    }
}

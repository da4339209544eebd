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
        [Category("Head")]
        [Description("标签背景")]
        public Image HeadBack
        {
            get
            {
                return this.closeImagePressed;
            }
            set
            {
                this.closeImagePressed = value;
                InvalidateControl(this);
            }
        }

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
                bool flag = this.headPalace != value;
                if (flag)
                {
                    this.headPalace = value;
                    InvalidateControl(this);
                }
            }
        }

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
                bool flag = AreRectanglesDifferent(this.headBackRectangle, value);
                if (flag)
                {
                    this.headBackRectangle = value;
                }

                InvalidateControl(this);
            }
        }

        [Category("Page")]
        [DefaultValue(typeof(bool), "false")]
        [Description("Page是否开启九宫绘图")]
        public bool PagePalace
        {
            get
            {
                return this.autoSizeEnabled;
            }
            set
            {
                bool flag = this.autoSizeEnabled != value;
                if (flag)
                {
                    this.autoSizeEnabled = value;
                    InvalidateControl(this);
                }
            }
        }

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
                bool flag = AreRectanglesDifferent(this.pageBackRectangle, value);
                if (flag)
                {
                    this.pageBackRectangle = value;
                }

                InvalidateControl(this);
            }
        }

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
                return this.disabledPageImage;
            }
            set
            {
                this.disabledPageImage = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageArrow")]
        [DefaultValue(true)]
        [Description("PageArrow菜单箭头是否显示")]
        public bool PageArrowVisble
        {
            get
            {
                return this.fixedTabWidth;
            }
            set
            {
                this.fixedTabWidth = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("PageArrow")]
        [Description("PageArrow是否开启九宫绘图")]
        [DefaultValue(typeof(bool), "false")]
        public bool PageArrowPalace
        {
            get
            {
                return this.autoClose;
            }
            set
            {
                bool flag = this.autoClose != value;
                if (flag)
                {
                    this.autoClose = value;
                    InvalidateControl(this);
                }
            }
        }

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
                bool flag = AreRectanglesDifferent(this.pageArrowRectangle, value);
                if (flag)
                {
                    this.pageArrowRectangle = value;
                }

                InvalidateControl(this);
            }
        }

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
                return this.hoverImage;
            }
            set
            {
                this.hoverImage = value;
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
                bool flag = value < 1;
                if (flag)
                {
                    value = 1;
                }

                this.cornerRadius = value;
                InvalidateControlAndChildren(this, true);
            }
        }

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
                bool animationStart = this.AnimationStart;
                if (!animationStart)
                {
                    return;
                }

                bool flag = value != GetAnimationType(this.GetAnimator());
                if (flag)
                {
                    SetAnimationType(this.GetAnimator(), value);
                }
            }
        }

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
                bool flag = this.animationStart != value;
                if (flag)
                {
                    this.animationStart = value;
                }

            }
        }

        [Category("Page")]
        [Description("选项卡标签的背景色")]
        [DefaultValue(typeof(Color), "166, 222, 255")]
        public Color PageBaseColor
        {
            get
            {
                return this.borderColorSelected;
            }
            set
            {
                this.borderColorSelected = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Transparent")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override Color BackColor
        {
            get
            {
                return this.ButtonBackColor;
            }
            set
            {
                this.ButtonBackColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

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

        [Category("Page")]
        [Description("边框颜色")]
        [DefaultValue(typeof(Color), "23, 169, 254")]
        public Color PageBorderColor
        {
            get
            {
                return this.gradientColorStart;
            }
            set
            {
                this.gradientColorStart = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        [Category("Arrow")]
        [DefaultValue(typeof(Color), "0, 79, 125")]
        [Description("左右选项卡的箭头颜色")]
        public Color ArrowColor
        {
            get
            {
                return this.ButtonHoverColor;
            }
            set
            {
                this.ButtonHoverColor = value;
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
                return this.ButtonBorderColor;
            }
            set
            {
                this.ButtonBorderColor = value;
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
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
                InvalidateControlAndChildren(this, true);
            }
        }

        internal IntPtr GetNativeHandle()
        {
            return FindUpDownHandle();
        }

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rectangle = base.DisplayRectangle;
                return new Rectangle(rectangle.Left - 4, rectangle.Top - 4, rectangle.Width + 8, rectangle.Height + 8);
            }
        }
    }
}

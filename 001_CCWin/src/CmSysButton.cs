using System;
using System.ComponentModel;
using System.Drawing;
using CCWin.SkinClass;

namespace CCWin
{
    /// <summary>
    /// 自定义系统按钮,由皮肤窗体画在标题栏的控制按钮左边。
    /// </summary>
    public class CmSysButton : IDisposable
    {
        private TalteNiaMain ownerForm;
        private string name;
        private Size size = new Size(28, 20);
        private Point location;
        private bool visible = true;
        private Image normlBack;
        private Image mouseBack;
        private Image downBack;
        private ControlState state;

        /// <summary>
        /// 所属的皮肤窗体。
        /// </summary>
        [Browsable(false)]
        public TalteNiaMain OwnerForm
        {
            get { return ownerForm; }
            set { ownerForm = value; }
        }

        [Description("按钮名称。")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [Description("按钮大小。")]
        public Size Size
        {
            get { return size; }
            set { size = value; Invalidate(); }
        }

        /// <summary>
        /// 按钮在窗体上的位置(由所属窗体排列)。
        /// </summary>
        [Browsable(false)]
        public Point Location
        {
            get { return location; }
            set { location = value; }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return new Rectangle(location, size); }
        }

        [Description("是否显示按钮。")]
        public bool Visible
        {
            get { return visible; }
            set { visible = value; Invalidate(); }
        }

        [Description("按钮常规图片。")]
        public Image NormlBack
        {
            get { return normlBack; }
            set { normlBack = value; Invalidate(); }
        }

        [Description("鼠标悬停时的按钮图片。")]
        public Image MouseBack
        {
            get { return mouseBack; }
            set { mouseBack = value; Invalidate(); }
        }

        [Description("鼠标按下时的按钮图片。")]
        public Image DownBack
        {
            get { return downBack; }
            set { downBack = value; Invalidate(); }
        }

        /// <summary>
        /// 按钮当前的状态。
        /// </summary>
        [Browsable(false)]
        public ControlState State
        {
            get { return state; }
            set
            {
                if (state != value)
                {
                    state = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 当前状态下的图片。
        /// </summary>
        internal Image StateImage
        {
            get
            {
                switch (state)
                {
                    case ControlState.Pressed:
                        return downBack;
                    case ControlState.Hover:
                        return mouseBack;
                    default:
                        return normlBack;
                }
            }
        }

        private void Invalidate()
        {
            if (ownerForm != null)
                ownerForm.Invalidate(Bounds);
        }

        public void Dispose()
        {
            ownerForm = null;
        }
    }
}

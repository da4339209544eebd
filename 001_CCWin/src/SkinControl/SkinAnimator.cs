using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 动画效果
    /// </summary>
    public enum AnimationType
    {
        HorizSlide      //新画面从右边水平滑入
    }

    /// <summary>
    /// 动画参数
    /// </summary>
    public class Animation
    {
        public Animation()
        {
            this.TimeCoeff = 1f;
        }

        /// <summary>
        /// 时间系数,越大动画越快
        /// </summary>
        public float TimeCoeff { get; set; }

        /// <summary>
        /// 是否只在新旧画面不同时才播放动画
        /// </summary>
        public bool AnimateOnlyDifferences { get; set; }
    }

    /// <summary>
    /// 控件更新时的切换动画:BeginUpdateSync 截下控件区域的旧画面盖在控件上,控件在下面更新;
    /// EndUpdate 截下新画面,每隔 Interval 毫秒画一帧,滑完后拿走遮盖。
    /// </summary>
    public class SkinAnimator : Component
    {
        private Control control;
        private Control cover;
        private Rectangle clipRect;
        private Bitmap oldImage;
        private Bitmap newImage;
        private Animation animation;
        private bool parallel;
        private float progress;
        private Timer timer;

        public SkinAnimator()
        {
            this.AnimationType = AnimationType.HorizSlide;
            this.DefaultAnimation = new Animation();
            this.Interval = 10;
        }

        public AnimationType AnimationType { get; set; }

        public Animation DefaultAnimation { get; private set; }

        /// <summary>
        /// 帧之间时间间隔(毫秒)
        /// </summary>
        public int Interval { get; set; }

        /// <summary>
        /// 开始更新控件:记下 clipRectangle 内的旧画面并盖住它。
        /// </summary>
        /// <param name="parallel">为 true 时旧画面随新画面一起滑出,否则新画面盖着旧画面滑入</param>
        /// <param name="animation">为 null 时用 DefaultAnimation</param>
        public void BeginUpdateSync(Control control, bool parallel, Animation animation, Rectangle clipRectangle)
        {
            this.Stop();
            clipRectangle.Intersect(new Rectangle(Point.Empty, control.Size));
            if (control.Parent == null || clipRectangle.Width <= 0 || clipRectangle.Height <= 0)
            {
                return;
            }
            this.control = control;
            this.clipRect = clipRectangle;
            this.parallel = parallel;
            this.animation = animation ?? this.DefaultAnimation;
            this.oldImage = this.Capture();
            this.cover = new CoverControl(this);
            this.cover.Bounds = new Rectangle(control.Left + clipRectangle.X, control.Top + clipRectangle.Y, clipRectangle.Width, clipRectangle.Height);
            control.Parent.Controls.Add(this.cover);
            this.cover.BringToFront();
        }

        /// <summary>
        /// 控件已更新:截下新画面并开始滑动。
        /// </summary>
        public void EndUpdate(Control control)
        {
            if (this.cover == null || control != this.control)
            {
                return;
            }
            this.newImage = this.Capture();
            if (this.animation.AnimateOnlyDifferences && !this.IsDifferent())
            {
                this.Stop();
                return;
            }
            this.progress = 0f;
            this.timer = new Timer();
            this.timer.Interval = Math.Max(1, this.Interval);
            this.timer.Tick += new EventHandler(this.OnTick);
            this.timer.Start();
        }

        private Bitmap Capture()
        {
            Bitmap bitmap = new Bitmap(this.clipRect.Width, this.clipRect.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                DrawControl(g, this.control, new Point(-this.clipRect.X, -this.clipRect.Y));
            }
            return bitmap;
        }

        /// <summary>
        /// 画控件及其看得见的子控件(子控件叠在上面)
        /// </summary>
        private static void DrawControl(Graphics g, Control control, Point location)
        {
            using (Bitmap image = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
                g.DrawImage(image, location.X, location.Y, control.Width, control.Height);
            }
            for (int i = control.Controls.Count - 1; i >= 0; i--)
            {
                Control child = control.Controls[i];
                if (child.Visible && child.Width > 0 && child.Height > 0)
                {
                    DrawControl(g, child, new Point(location.X + child.Left, location.Y + child.Top));
                }
            }
        }

        private bool IsDifferent()
        {
            for (int x = 0; x < this.oldImage.Width; x++)
            {
                for (int y = 0; y < this.oldImage.Height; y++)
                {
                    if (this.oldImage.GetPixel(x, y) != this.newImage.GetPixel(x, y))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnTick(object sender, EventArgs e)
        {
            this.progress += this.animation.TimeCoeff / 20f;
            if (this.progress >= 1f)
            {
                this.Stop();
                return;
            }
            this.cover.Invalidate();
        }

        private void PaintFrame(Graphics g)
        {
            int offset = (int)(this.clipRect.Width * this.progress);
            g.DrawImage(this.oldImage, this.parallel ? -offset : 0, 0);
            if (this.newImage != null)
            {
                g.DrawImage(this.newImage, this.clipRect.Width - offset, 0);
            }
        }

        private void Stop()
        {
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
            }
            if (this.cover != null)
            {
                this.cover.Dispose();
                this.cover = null;
            }
            if (this.oldImage != null)
            {
                this.oldImage.Dispose();
                this.oldImage = null;
            }
            if (this.newImage != null)
            {
                this.newImage.Dispose();
                this.newImage = null;
            }
            this.control = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Stop();
            }
            base.Dispose(disposing);
        }

        private class CoverControl : Control
        {
            private SkinAnimator owner;

            public CoverControl(SkinAnimator owner)
            {
                this.owner = owner;
                this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            protected override void OnPaintBackground(PaintEventArgs e)
            {
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                this.owner.PaintFrame(e.Graphics);
            }
        }
    }
}

using System.Drawing;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 面板的颜色表:标题栏各状态的底色、文字色与边框色
    /// </summary>
    public class PanelColorTable
    {
        private Color captionBackNormal = Color.FromArgb(170, 210, 240);
        private Color captionBackHover = Color.FromArgb(200, 228, 250);
        private Color captionBackPressed = Color.FromArgb(120, 180, 225);
        private Color captionFore = Color.FromArgb(20, 40, 70);
        private Color border = Color.FromArgb(80, 140, 200);

        public virtual Color CaptionBackNormal
        {
            get { return captionBackNormal; }
            set { captionBackNormal = value; }
        }

        public virtual Color CaptionBackHover
        {
            get { return captionBackHover; }
            set { captionBackHover = value; }
        }

        public virtual Color CaptionBackPressed
        {
            get { return captionBackPressed; }
            set { captionBackPressed = value; }
        }

        public virtual Color CaptionFore
        {
            get { return captionFore; }
            set { captionFore = value; }
        }

        public virtual Color Border
        {
            get { return border; }
            set { border = value; }
        }
    }
}

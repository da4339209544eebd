using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 我收藏的图片:逐张浏览一组图片,左右方向键或单击图片左、右半边翻页。
    /// </summary>
    public class FrmPrintscreen : Form
    {
        private PictureBox box;
        private List<Image> listImg;
        private int index;

        public FrmPrintscreen(List<Image> listImg, int index)
        {
            box = new PictureBox();
            box.Dock = DockStyle.Fill;
            box.SizeMode = PictureBoxSizeMode.Zoom;
            box.MouseClick += delegate(object sender, MouseEventArgs e) { Index += e.X < box.Width / 2 ? -1 : 1; };
            Controls.Add(box);
            Text = "我收藏的图片";
            ClientSize = new Size(480, 360);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            this.listImg = listImg;
            Index = index;
        }

        /// <summary>
        /// 浏览的图片
        /// </summary>
        public List<Image> ListImg
        {
            get { return listImg; }
            set { listImg = value; Index = index; }
        }

        /// <summary>
        /// 显示的图片序号
        /// </summary>
        public int Index
        {
            get { return index; }
            set
            {
                int count = listImg == null ? 0 : listImg.Count;
                index = value < 0 ? 0 : (value >= count ? count - 1 : value);
                box.Image = count == 0 ? null : listImg[index];
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Left)
                Index--;
            else if (e.KeyCode == Keys.Right)
                Index++;
        }
    }
}

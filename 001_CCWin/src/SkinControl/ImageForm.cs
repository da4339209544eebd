using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 图片预览窗:按图片大小(不超出屏幕工作区)显示一张图片。
    /// </summary>
    public class ImageForm : Form
    {
        public ImageForm(Image image)
        {
            PictureBox box = new PictureBox();
            box.Dock = DockStyle.Fill;
            box.SizeMode = PictureBoxSizeMode.Zoom;
            box.Image = image;
            Controls.Add(box);
            Text = "查看图片";
            StartPosition = FormStartPosition.CenterScreen;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            ClientSize = new Size(Math.Min(image.Width, area.Width), Math.Min(image.Height, area.Height));
        }
    }
}

/*
 * Shows a pinned copy of a captured bitmap in an always-on-top tool window with no taskbar button,
 * whose client area matches the bitmap size. The form owns the bitmap and disposes it together
 * with itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 钉在屏幕上的截图:置顶的小窗口,显示截下的图片。
    /// </summary>
    public class FrmOut : Form
    {
        private Bitmap image;

        public FrmOut(Bitmap image)
        {
            this.image = image;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ShowInTaskbar = false;
            ClientSize = image.Size;
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.None;
        }

        protected override void Dispose(bool disposing)
        {
            // The base form is disposed first, and only then the bitmap it showed as background.
            base.Dispose(disposing);
            if (disposing && image != null)
            {
                image.Dispose();
                image = null;
            }
        }
    }
}

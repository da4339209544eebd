/*
 * Sets up a grey-captioned, centre-titled form whose window buttons use embedded resource images.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    public partial class Skin_Mac : TalteNiaMain
    {
        public Skin_Mac()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Skin_Mac));
            base.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.BackRectangle = new Rectangle(5, 36, 5, 5);
            this.BorderColor = System.Drawing.Color.FromArgb(87, 87, 87);
            this.CaptionBackColorBottom = System.Drawing.Color.FromArgb(205, 205, 205);
            this.CaptionBackColorTop = System.Drawing.Color.FromArgb(230, 230, 230);
            this.CaptionHeight = 28;
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.CloseBoxSize = new Size(19, 17);
            this.CloseDownBack = ((System.Drawing.Image)(resources.GetObject("close_down")));
            this.CloseMouseBack = ((System.Drawing.Image)(resources.GetObject("close_mouse")));
            this.CloseNormlBack = ((System.Drawing.Image)(resources.GetObject("close_normal")));
            this.ControlBoxOffset = new Point(6, 6);
            this.ControlBoxSpace = 4;
            this.InnerBorderColor = System.Drawing.Color.White;
            this.MaxDownBack = ((System.Drawing.Image)(resources.GetObject("create_down")));
            this.MaxMouseBack = ((System.Drawing.Image)(resources.GetObject("max_mouse")));
            this.MaxNormlBack = ((System.Drawing.Image)(resources.GetObject("create_normal")));
            this.MaxSize = new Size(19, 17);
            this.MiniDownBack = ((System.Drawing.Image)(resources.GetObject("min_normal")));
            this.MiniMouseBack = ((System.Drawing.Image)(resources.GetObject("min_mouse")));
            this.MiniNormlBack = ((System.Drawing.Image)(resources.GetObject("min_normal1")));
            this.MiniSize = new Size(19, 17);
            this.Name = "Skin_Mac";
            this.RestoreDownBack = ((System.Drawing.Image)(resources.GetObject("restore_down")));
            this.RestoreMouseBack = ((System.Drawing.Image)(resources.GetObject("restore_mouse")));
            this.RestoreNormlBack = ((System.Drawing.Image)(resources.GetObject("restore_normal")));
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleCenter = true;
            this.TitleOffset = new Point(0, 2);
            base.ResumeLayout(false);
        }
    }
}

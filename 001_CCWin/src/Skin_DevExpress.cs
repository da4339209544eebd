/*
 * A form preset whose constructor runs InitializeComponent to set the inherited form's colours,
 * caption and control-box images from resources.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using CCWin.SkinClass;
using System.Windows.Forms;

namespace CCWin
{
    public class Skin_DevExpress : TalteNiaMain
    {
        private System.ComponentModel.IContainer components;

        public Skin_DevExpress()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Nothing here assigns components, so it stays null and only the base disposal runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.White;
            BorderColor = Color.FromArgb(0, 144, 198);
            CaptionHeight = 30;
            ClientSize = new System.Drawing.Size(284, 262);
            CloseBoxSize = new System.Drawing.Size(45, 20);
            CloseDownBack = (System.Drawing.Image)global::CCWin.Properties.Resources.CloseDownBackImage();
            CloseMouseBack = (System.Drawing.Image)global::CCWin.Properties.Resources.CloseMouseBackImage();
            CloseNormlBack = (System.Drawing.Image)global::CCWin.Properties.Resources.CloseNormlBackImage();
            ControlBoxOffset = new System.Drawing.Point(8, 8);
            ControlBoxSpace = 2;
            EffectCaption = TitleType.Title;
            ICoOffset = new System.Drawing.Point(1, 0);
            MaxDownBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MaxDownBackImage();
            MaxMouseBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MaxMouseBackImage();
            MaxNormlBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MaxNormlBackImage();
            MaxSize = new System.Drawing.Size(25, 20);
            MiniDownBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MiniDownBackImage();
            MiniMouseBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MiniMouseBackImage();
            MiniNormlBack = (System.Drawing.Image)global::CCWin.Properties.Resources.MiniNormlBackImage();
            MiniSize = new System.Drawing.Size(26, 20);
            InnerBorderColor = Color.White;
            Name = (string)Localization.ResourceLookup.GetString(860);
            RestoreDownBack = (System.Drawing.Image)global::CCWin.Properties.Resources.RestoreDownBackImage();
            RestoreMouseBack = (System.Drawing.Image)global::CCWin.Properties.Resources.RestoreMouseBackImage();
            RestoreNormlBack = (System.Drawing.Image)global::CCWin.Properties.Resources.RestoreNormlBackImage();
            Radius = 1;
            RoundStyle = CCWin.SkinClass.RoundStyle.None;
            Shadow = false;
            Text = (string)Localization.ResourceLookup.GetString(860);
            TitleCenter = true;
            ResumeLayout(false);
        }
    }
}

/*
 * Metro-style form skin built on TalteNiaMain. The constructor sets the caption, the control-box
 * images and sizes, padding and colors. SkinPaint draws a one-pixel inner border and a flat
 * background below the caption, then hands off to the base painting. Both color properties repaint
 * the form only when the value actually changes.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace CCWin
{
    /// <summary>
    /// Metro风格的窗体皮肤,重写SkinPaint绘制内部边框与内部背景。
    /// </summary>
    public class Skin_Metro : TalteNiaMain
    {
        #region 声明
        private Color internalBorderColor = Color.FromArgb(139, 143, 194);
        private Color internalBackColor = Color.FromArgb(240, 240, 240);

        private System.ComponentModel.IContainer components = null;//定义一个IContainer接口给components
        #endregion
        #region 属性

        [Category("Metro"), Description("内部边框颜色"), DefaultValue(typeof(Color), "100, 255, 255, 255")]
        public Color InternalBorderColor
        {
            get { return internalBorderColor; }
            set
            {
                // Skipping equal values avoids a needless repaint, and Invalidate makes SkinPaint
                // run again with the new color.
                if (internalBorderColor != value)
                {
                    internalBorderColor = value;
                    this.Invalidate();
                }
            }
        }
        [Category("Metro"), Description("内部背景颜色"), DefaultValue(typeof(Color), "240, 240, 240")]
        public Color InternalBackColor
        {
            get { return internalBackColor; }
            set
            {
                if (internalBackColor != value)
                {
                    internalBackColor = value;

                    this.Invalidate();
                }
            }
        }
        public Skin_Metro()
        {
            InitializeComponent();
        }
        #endregion
        #region 初始化
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(139, 143, 194);
            this.CaptionFont = new Font("微软雅黑", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.CaptionHeight = 26;
            this.ClientSize = new System.Drawing.Size(292, 263);
            this.CloseBoxSize = new System.Drawing.Size(45, 20);
            this.CloseDownBack = Properties.Resources.close_down_choose;
            this.CloseMouseBack = Properties.Resources.close_choose;
            this.CloseNormlBack = Properties.Resources.close_normal;
            this.ControlBoxOffset = new System.Drawing.Point(6, 1);
            this.ControlBoxSpace = 1;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new System.Drawing.Point(3, 0);
            this.MaxDownBack = Properties.Resources.maximize_down_choose;
            this.MaxMouseBack = Properties.Resources.maximize_choose;
            this.MaxNormlBack = Properties.Resources.maximize_normal;
            this.MaxSize = new System.Drawing.Size(25, 20);
            this.MiniDownBack = Properties.Resources.minimize_down_choose;
            this.MiniMouseBack = Properties.Resources.minimize_choose;
            this.MiniNormlBack = Properties.Resources.minimize_normal;
            this.MiniSize = new System.Drawing.Size(26, 20);
            this.Name = "Skin_Metro";
            this.Padding = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.RestoreDownBack = Properties.Resources.restore_down_down_choose;
            this.RestoreMouseBack = Properties.Resources.restore_down_choose;
            this.RestoreNormlBack = Properties.Resources.restore_down_normal;
            this.RoundStyle = CCWin.SkinClass.RoundStyle.None;
            this.ShadowColor = System.Drawing.Color.FromArgb(139, 143, 194);
            this.ShadowWidth = 2;
            this.ShowSystemMenu = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleCenter = true;
            this.TitleColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.ResumeLayout(false);
        }
        #endregion
        #region 重绘
        public override void SkinPaint(Graphics g, TalteNiaMain f)
        {
            g.SmoothingMode = SmoothingMode.Default;
            Pen borderPen = new Pen(InternalBorderColor, 1);
            if (f.IsMdiContainer)
            {
                // In an MDI container the inner border and background are drawn only with the
                // Default MDI border style; any other style skips them.
                if (this.MdiBorderStyle == MdiBorderStyle.Default)
                {
                    Brush backBrush = new SolidBrush(InternalBackColor);
                    // For a form 292 pixels wide, the border starts at x 7 with width 277.
                    // DrawRectangle covers width+1 pixels, so it spans x 7 to 284 and just
                    // encloses the fill from x 8 to 283.
                    g.DrawRectangle(borderPen, 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                    //绘制内部背景蒙版
                    g.FillRectangle(backBrush, 8, 30, f.Width - 16, f.Height - 30 - 8);
                    backBrush.Dispose();
                }
            }
            else
            {
                Brush backBrush = new SolidBrush(InternalBackColor);
                g.DrawRectangle(borderPen, 7, 29, f.Width - 16 + 1, f.Height - 30 - 8 + 1);
                //绘制内部背景蒙版
                g.FillRectangle(backBrush, 8, 30, f.Width - 16, f.Height - 30 - 8);
                backBrush.Dispose();
            }
            borderPen.Dispose();
            // Base painting runs last, so whatever it draws lands on top of the inner panel.
            base.SkinPaint(g, f);
        }
        #endregion

        #region 释放所有资源
        ///<summary>
        ///Disposes of the resources (other than memory) used by the<see cref="T:System.Windows.Forms.Form"/>.
        ///</summary>
        ///
        ///<param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))//判断是否已经释放
            {
                components.Dispose();//释放资源
            }
            base.Dispose(disposing);//释放窗体窗口资源
        }
        #endregion
    }
}

/*
 * Builds a skinned form on the TalteNiaMain base, with a dark blue background, a light caption bar
 * and image sets for the close, maximize, minimize and restore buttons. The constructor runs
 * InitializeComponent, which sets every look property between a layout suspend and a resume. Small
 * static helpers take their target as object, cast it to Control, ContainerControl or Form and set
 * one property, or fetch a color, localized string or button image. A wrong target type throws
 * InvalidCastException.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CCWin.SkinControl;
using CCWin;
using CCWin.SkinClass;

namespace CCWin
{
    /// <summary>
    /// VS2015皮肤主体类文件
    /// </summary>
    public class Skin_VS : TalteNiaMain
    {
        /// <summary>
        /// Designer component container, disposed with the form only when it is non-null.
        /// </summary>
        private IContainer components;

        public Skin_VS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose (disposing true) and
            // only if the container exists.
            if (disposing && this.components != null)
            {
                Skin_VS.DisposeObject(this.components);
            }
            // Base disposal always runs, whether or not components were released.
            base.Dispose(disposing);
        }
		#region 组件设计器生成的代码

		/// <summary>
        /// 初始化主窗体设计器支持所需的方法-该方法的内容由代码编辑器修改。
        /// </summary>
        private void InitializeComponent()
        {
            Skin_VS.SuspendControlLayout(this);
            Skin_VS.SetAutoScaleDimensions(this, new SizeF(6f, 12f));
            Skin_VS.SetAutoScaleMode(this, AutoScaleMode.Font);
            Skin_VS.SetBackColor(this, Skin_VS.MakeColor(42, 58, 86));
            this.BorderColor = Skin_VS.GetBlackColor();
            this.CaptionBackColorBottom = Skin_VS.MakeColor(214, 219, 233);
            this.CaptionBackColorTop = Skin_VS.MakeColor(214, 219, 233);
            this.CaptionFont = new Font((string)Skin_VS.GetResourceObject(438), 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            this.CaptionHeight = 35;
            Skin_VS.SetClientSize(this, new Size(292, 263));
            this.CloseBoxSize = new Size(45, 20);
            this.CloseDownBack = (Image)Skin_VS.GetCloseDownBackImage();
            this.CloseMouseBack = (Image)Skin_VS.GetCloseMouseBackImage();
            this.CloseNormlBack = (Image)Skin_VS.GetCloseNormlBackImage();
            this.ControlBoxOffset = new Point(8, 8);
            this.ControlBoxSpace = 2;
            this.EffectCaption = TitleType.Title;
            this.ICoOffset = new Point(3, 0);
            this.MaxDownBack = (Image)Skin_VS.GetMaxDownBackImage();
            this.MaxMouseBack = (Image)Skin_VS.GetMaxMouseBackImage();
            this.MaxNormlBack = (Image)Skin_VS.GetMaxNormlBackImage();
            this.MaxSize = new Size(25, 20);
            this.MiniDownBack = (Image)Skin_VS.GetMiniDownBackImage();
            this.MiniMouseBack = (Image)Skin_VS.GetMiniMouseBackImage();
            this.MiniNormlBack = (Image)Skin_VS.GetMiniNormlBackImage();
            this.MiniSize = new Size(26, 20);
            Skin_VS.SetControlName(this, Skin_VS.GetResourceObject(470));
            this.Padding = new Padding(4, 0, 4, 4);
            this.RestoreDownBack = (Image)Skin_VS.GetRestoreDownBackImage();
            this.RestoreMouseBack = (Image)Skin_VS.GetRestoreMouseBackImage();
            this.RestoreNormlBack = (Image)Skin_VS.GetRestoreNormlBackImage();
            this.RoundStyle = RoundStyle.None;
            this.ShowSystemMenu = true;
            Skin_VS.SetStartPosition(this, FormStartPosition.CenterScreen);
            this.TitleColor = Skin_VS.MakeColor(40, 40, 40);
            Skin_VS.ResumeControlLayout(this, false);
        }
        #endregion

        /// <summary>
        /// Casts to IDisposable and disposes; Dispose uses it for the components container.
        /// </summary>
        internal static void DisposeObject(object target)
        {
            ((IDisposable)target).Dispose();
        }

        /// <summary>
        /// InitializeComponent calls this first and ResumeControlLayout last, so the property
        /// changes in between do not lay out the form each time.
        /// </summary>
        internal static void SuspendControlLayout(object control)
        {
            ((Control)control).SuspendLayout();
        }

        internal static void SetAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl)control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        /// <summary>
        /// Builds an opaque color; Color.FromArgb throws if a channel is outside 0 to 255. For
        /// example, 42, 58, 86 gives the form background.
        /// </summary>
        internal static Color MakeColor(int red, int green, int blue)
        {
            return Color.FromArgb(red, green, blue);
        }

        internal static void SetBackColor(object control, Color value)
        {
            ((Control)control).BackColor = value;
        }

        internal static Color GetBlackColor()
        {
            return Color.Black;
        }

        /// <summary>
        /// Looks up a localized string by numeric index and returns it as object, so callers cast
        /// it to string for the caption font name and the form name.
        /// </summary>
        internal static object GetResourceObject(int index)
        {
            return Localization.ResourceLookup.GetString(index);
        }

        internal static void SetClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        /// <summary>
        /// Each image getter returns a resource as object, and InitializeComponent casts it to
        /// Image for the matching button state.
        /// </summary>
        internal static object GetCloseDownBackImage()
        {
            return CCWin.Properties.Resources.CloseDownBackImage();
        }

        internal static object GetCloseMouseBackImage()
        {
            return CCWin.Properties.Resources.CloseMouseBackImage();
        }
	
        internal static object GetCloseNormlBackImage()
        {
            return CCWin.Properties.Resources.CloseNormlBackImage();
        }

        internal static object GetMaxDownBackImage()
        {
            return CCWin.Properties.Resources.MaxDownBackImage();
        }

        internal static object GetMaxMouseBackImage()
        {
            return CCWin.Properties.Resources.MaxMouseBackImage();
        }

        internal static object GetMaxNormlBackImage()
        {
            return CCWin.Properties.Resources.MaxNormlBackImage();
        }

        internal static object GetMiniDownBackImage()
        {
            return CCWin.Properties.Resources.MiniDownBackImage();
        }

        internal static object GetMiniMouseBackImage()
        {
            return CCWin.Properties.Resources.MiniMouseBackImage();
        }

        internal static object GetMiniNormlBackImage()
        {
            return CCWin.Properties.Resources.MiniNormlBackImage();
        }

        internal static void SetControlName(object control, object name)
        {
            ((Control)control).Name = (string)name;
        }

        internal static object GetRestoreDownBackImage()
        {
            return CCWin.Properties.Resources.RestoreDownBackImage();
        }

        internal static object GetRestoreMouseBackImage()
        {
            return CCWin.Properties.Resources.RestoreMouseBackImage();
        }

        internal static object GetRestoreNormlBackImage()
        {
            return CCWin.Properties.Resources.RestoreNormlBackImage();
        }

        internal static void SetStartPosition(object form, FormStartPosition value)
        {
            ((Form)form).StartPosition = value;
        }

        /// <summary>
        /// Called with false, so resuming does not force the pending layout right away.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }
    }
}

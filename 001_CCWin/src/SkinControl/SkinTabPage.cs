/*
 * A tab page that keeps an optional tab image, a selectability flag and a border color, and paints
 * a one-pixel border inside its client area when that color is not Transparent. Outside the
 * designer, it builds a cTreeView from its own window handle and the ScrollBarDrawImage images
 * once the handle exists, and disposes it when the handle is destroyed.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
    [Designer(typeof(ScrollableControlDesigner))]
    public class SkinTabPage : TabPage
    {
        private Image _TabItemImage;
        private bool _IsSelectTab = true;
        private Color _BorderColor = Color.Transparent;
        /// <summary>
        /// Assigned in OnHandleCreated and disposed in OnHandleDestroyed; it stays null in design
        /// mode and before the first handle is created.
        /// </summary>
        private cTreeView m_oBrowseTreeView = null;
        public SkinTabPage()
            : base()
        {
            Init();
            this.BackColor = Color.White;
            this.Dock = DockStyle.Fill;
            this.UseVisualStyleBackColor = false;
        }
        public void Init()
        {
            SetStyle(ControlStyles.ContainerControl |
         ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
        ControlStyles.OptimizedDoubleBuffer, true);


        }
        [Category("Skin"), Description("当前Tab选项卡图标")]
        public Image TabItemImage
        {
            get { return _TabItemImage; }
            set
            {
                // Assigning the same image again does no repaint; a change repaints the parent
                // control, not just this page.
                if (_TabItemImage != value)
                {
                    _TabItemImage = value;
                    if (this.Parent != null)
                    {
                        this.Parent.Invalidate();
                    }
                }
            }
        }

        [Category("Skin"), Description("是否能选中当前项"), DefaultValue(typeof(bool), "true")]
        public bool IsSelectTab
        {
            get { return _IsSelectTab; }
            set { _IsSelectTab = value; }
        }


        [Category("Skin"), Description("边框颜色"), DefaultValue(typeof(Color), "Transparent")]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set
            {
                _BorderColor = value;
                // Passing true also repaints child controls, not only the page surface.
                this.Invalidate(true);
            }
        }

        [Category("Skin"), DefaultValue(true), Browsable(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Transparent means no border, so the default value draws nothing.
            if (BorderColor != Color.Transparent)
            {
                using (Pen newPen = new Pen(BorderColor))
                {
                    Rectangle rect = this.ClientRectangle;
                    // A one-pixel pen covers width plus one pixels, so a 200x100 client area draws
                    // a 199x99 rectangle that spans pixels 0 to 199 and stays visible.
                    rect.Width -= 1;
                    rect.Height -= 1;
                    g.DrawRectangle(newPen, rect);
                }
            }
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!this.DesignMode)
            {
                InitBrowseTreeView();
            }

        }

        private void InitBrowseTreeView()
        {
            // Reads this.Handle, so this can only run once the handle exists, which
            // OnHandleCreated guarantees.
            m_oBrowseTreeView = new cTreeView(this.Handle, ScrollBarDrawImage.ScrollHorzShaft,
                                 ScrollBarDrawImage.ScrollHorzArrow,
                                 ScrollBarDrawImage.ScrollHorzThumb,
                                 ScrollBarDrawImage.ScrollVertShaft,
                                 ScrollBarDrawImage.ScrollVertArrow,
                                 ScrollBarDrawImage.ScrollVertThumb,
                                 ScrollBarDrawImage.Fader);
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!this.DesignMode)
            {
                try
                {
                    // Any exception from Dispose is swallowed, so handle teardown goes on.
                    if (m_oBrowseTreeView != null) { m_oBrowseTreeView.Dispose(); }
                }
                catch { }
            }
        }

    }
}

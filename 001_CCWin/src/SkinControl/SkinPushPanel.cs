using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 抽屉面板:PushPanelItem 按加入的顺序从上到下排列,单击标题栏展开或收起;
    /// 同一时刻只展开一项,它占满其余的高度。
    /// </summary>
    public class SkinPushPanel : Panel
    {
        private CaptionImageStyle imageStyle = CaptionImageStyle.Draw;
        private Image expandImage;
        private Image collapseImage;

        public event EventHandler<PushPanelItemCaptionClickEventArgs> ItemCaptionClick;

        public CaptionImageStyle ImageStyle
        {
            get { return imageStyle; }
            set { imageStyle = value; Invalidate(true); }
        }

        public Image ExpandImage
        {
            get { return expandImage; }
            set { expandImage = value; Invalidate(true); }
        }

        public Image CollapseImage
        {
            get { return collapseImage; }
            set { collapseImage = value; Invalidate(true); }
        }

        public void ExpandItem(PushPanelItem item)
        {
            foreach (Control control in Controls)
            {
                PushPanelItem other = control as PushPanelItem;
                if (other != null)
                    other.IsExpanded = other == item;
            }
            PerformLayout();
            Invalidate(true);
        }

        public void Collapse(PushPanelItem item)
        {
            item.IsExpanded = false;
            PerformLayout();
            Invalidate(true);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PushPanelItem item = e.Control as PushPanelItem;
            if (item != null)
            {
                item.SkinPushPanel = this;
                item.CaptionClick += OnItemCaptionClick;
            }
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            PushPanelItem item = e.Control as PushPanelItem;
            if (item != null)
            {
                item.SkinPushPanel = null;
                item.CaptionClick -= OnItemCaptionClick;
            }
        }

        private void OnItemCaptionClick(object sender, EventArgs e)
        {
            PushPanelItem item = (PushPanelItem)sender;
            if (item.IsExpanded)
                Collapse(item);
            else
                ExpandItem(item);
            if (ItemCaptionClick != null)
                ItemCaptionClick(this, new PushPanelItemCaptionClickEventArgs { Item = item });
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int captions = 0;
            foreach (Control control in Controls)
            {
                PushPanelItem item = control as PushPanelItem;
                if (item != null)
                    captions += item.CaptionHeight;
            }
            int top = 0;
            foreach (Control control in Controls)
            {
                PushPanelItem item = control as PushPanelItem;
                if (item == null)
                    continue;
                int height = item.CaptionHeight + (item.IsExpanded ? Math.Max(0, ClientSize.Height - captions) : 0);
                item.SetBounds(0, top, ClientSize.Width, height);
                top += height;
            }
        }
    }
}

/*
 * Handles mouse input and the look of the native scroll buttons. OnPaintUpDownButton splits its
 * clip rectangle into two arrow buttons, colors them by enabled, hover and pressed state, and then
 * invokes handlers stored under PaintUpDownButtonEventKey. OnMouseMove records MouseLocation,
 * HotTabIndex, closeHoverTabIndex and HoveredCloseRect for painting. OnMouseDown uses the same
 * close-button geometry on the selected tab to raise closing, remove the page and raise closed,
 * and it sets IsArrowPressed on an arrow click. GetTabRectClient applies the stretch and shift
 * that image-mode painting uses, so hit tests match the drawn tabs.
 */
namespace CCWin.SkinControl
{
    using CCWin;
    using CCWin.SkinClass;
    using CCWin.SkinControl;
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class SkinTabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Example: a clip width of 40 gives a left button 19 wide and a right button starting 2 px
        /// past it, 18 wide; both are 2 px shorter than the clip.
        /// </summary>
        protected virtual void OnPaintUpDownButton(UpDownButtonPaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            System.Drawing.Rectangle rectangle = e.ClipRectangle;
            Color upBaseColor = this.arrowBaseColor;
            Color upBorderColor = this.arrowBorderColor;
            Color upArrowColor = this.arrowColor;
            Color downBaseColor = this.arrowBaseColor;
            Color downBorderColor = this.arrowBorderColor;
            Color downArrowColor = this.arrowColor;
            System.Drawing.Rectangle upRect = rectangle;
            upRect.Width = (rectangle.Width / 2) - 1;
            upRect.Height -= 2;
            System.Drawing.Rectangle downRect = rectangle;
            downRect.X = upRect.Right + 2;
            downRect.Width = (rectangle.Width / 2) - 2;
            downRect.Height -= 2;
            // When disabled, all six colors switch to system control colors. When enabled, only
            // the button under the mouse changes: darker while pressed, lighter while hovered.
            if (this.Enabled)
            {
                if (IsButtonMouseOver(e))
                {
                    if (IsButtonMousePressed(e))
                    {
                        if (IsMouseInUpButton(e))
                        {
                            upBaseColor = this.OffsetColor(this.arrowBaseColor, 0, -35, -24, -9);
                        }
                        else
                        {
                            downBaseColor = this.OffsetColor(this.arrowBaseColor, 0, -35, -24, -9);
                        }
                    }
                    else if (IsMouseInUpButton(e))
                    {
                        upBaseColor = this.OffsetColor(this.arrowBaseColor, 0, 0x23, 0x18, 9);
                    }
                    else
                    {
                        downBaseColor = this.OffsetColor(this.arrowBaseColor, 0, 0x23, 0x18, 9);
                    }
                }
            }
            else
            {
                upBaseColor = GetControlColor();
                upBorderColor = GetControlDarkColor();
                upArrowColor = GetControlDarkColor();
                downBaseColor = GetControlColor();
                downBorderColor = GetControlDarkColor();
                downArrowColor = GetControlDarkColor();
            }
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // The fill rectangle is grown by 1 px on every side to cover the buttons' edges;
            // upRect and downRect were copied before this, so they are unaffected.
            using (SolidBrush brush = new SolidBrush(this.controlBackColor))
            {
                rectangle.Inflate(1, 1);
                graphics.FillRectangle(brush, rectangle);
            }
            this.DrawArrowButton(graphics, upRect, upBaseColor, upBorderColor, upArrowColor, ArrowDirection.Left);
            this.DrawArrowButton(graphics, downRect, downBaseColor, downBorderColor, downArrowColor, ArrowDirection.Right);
            // Handlers run after the built-in drawing, so anything they draw lands on top of the
            // arrows.
            UpDownButtonPaintEventHandler handler = base.Events[PaintUpDownButtonEventKey] as UpDownButtonPaintEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            // Outside design mode, selecting a SkinTabPage is cancelled when IsSkinTabSelected
            // reports false for it.
            if ((e.TabPage is SkinTabPage) && !this.DesignMode && !IsSkinTabSelected(e.TabPage as SkinTabPage))
            {
                e.Cancel = true;
            }
            if (!this.DesignMode && this.AnimationStart)
            {
                // The captured area starts 3 px below the tab row. Example: height 200 and
                // ItemSize.Height 24 give y=27 and height 173. BeginInvoke posts EndPageAnimation
                // to run after the current message is handled.
                this.GetAnimator().BeginUpdateSync(this, false, null, new System.Drawing.Rectangle(0, base.ItemSize.Height + 3, base.Width, base.Height - base.ItemSize.Height - 3));
                MethodInvoker method = new MethodInvoker(this.EndPageAnimation);
                base.BeginInvoke(method);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Callers here pass only indexes below TabCount, so the division below never sees a zero
        /// TabCount.
        /// </summary>
        public System.Drawing.Rectangle GetTabRectClient(int index)
        {
            System.Drawing.Rectangle tabRect = base.GetTabRect(index);
            if (this.ItemStretch && (base.Width > 0) && ((base.Alignment == TabAlignment.Top) || (base.Alignment == TabAlignment.Bottom)))
            {
                int itemWidth = base.Width / base.TabCount;
                int itemHeight = base.ItemSize.Height;
                int itemOffset = (this.DrawType == DrawStyle.Draw) ? 0 : 2;
                tabRect = new System.Drawing.Rectangle((index * itemWidth) + itemOffset, tabRect.Y, itemWidth, itemHeight);
            }
            // The shift is applied in every draw mode, though Draw-mode painting does not shift
            // its tabs. Example: top tabs at width 300 with 3 tabs in Img mode put tab 1 at x=102,
            // then x=100 and y moved up 2.
            int width = (base.Alignment == TabAlignment.Right) ? 1 : (-2);
            int height = (base.Alignment == TabAlignment.Bottom) ? 1 : (-2);
            tabRect.Offset(width, height);
            return tabRect;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.DesignMode)
            {
                return;
            }
            // Reset on every move so the close highlight clears once the pointer leaves all close
            // buttons.
            this.closeHoverTabIndex = -1;
            this.MouseLocation = e.Location;
            for (int index = 0; index < this.TabCount; index++)
            {
                System.Drawing.Rectangle tabRect = this.GetTabRectClient(index);
                if (!tabRect.Contains(this.MouseLocation))
                {
                    continue;
                }
                System.Drawing.Rectangle closeRect = new System.Drawing.Rectangle(this.CloseRect.X + tabRect.X, this.CloseRect.Y + tabRect.Y, this.CloseRect.Width, this.CloseRect.Height);
                if (this.PageCloseLeftToRight)
                {
                    closeRect = new System.Drawing.Rectangle(tabRect.Right - this.CloseRect.Width - this.CloseRect.X, this.CloseRect.Y + tabRect.Y, this.CloseRect.Width, this.CloseRect.Height);
                }
                if (this.pageCloseVisible && closeRect.Contains(this.MouseLocation))
                {
                    this.HoveredCloseRect = closeRect;
                    this.closeHoverTabIndex = index;
                }
                // Without close buttons, a repaint happens only when the hot tab changes; with
                // them, every move inside a tab repaints so the close hover can follow the
                // pointer.
                if (this.HotTabIndex != index)
                {
                    this.HotTabIndex = index;
                    if (!this.pageCloseVisible)
                    {
                        this.Invalidate();
                    }
                }
                if (this.pageCloseVisible)
                {
                    this.Invalidate();
                }
            }
            // For left or right tabs, every mouse move repaints.
            if ((base.Alignment == TabAlignment.Left) || (base.Alignment == TabAlignment.Right))
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.Invalidate();
        }

        /// <summary>
        /// HotTabIndex -1 means no tab is hot.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Invalidate();
            this.HotTabIndex = -1;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left click with a selected tab does anything, and the close check looks only
            // at the selected tab.
            if (this.DesignMode || (e.Button != MouseButtons.Left) || (this.SelectedIndex < 0))
            {
                return;
            }
            System.Drawing.Rectangle tabRect = this.GetTabRectClient(this.SelectedIndex);
            // Reapplies the stretched X and width over GetTabRectClient's result; Y keeps the
            // shift applied there.
            if (this.ItemStretch && (base.Width > 0) && ((base.Alignment == TabAlignment.Top) || (base.Alignment == TabAlignment.Bottom)))
            {
                int itemWidth = base.Width / base.TabCount;
                int itemHeight = base.ItemSize.Height;
                int itemOffset = (this.DrawType == DrawStyle.Draw) ? 0 : 2;
                tabRect = new System.Drawing.Rectangle((this.SelectedIndex * itemWidth) + itemOffset, tabRect.Y, itemWidth, itemHeight);
            }
            System.Drawing.Rectangle closeRect = new System.Drawing.Rectangle(this.CloseRect.X + tabRect.X, this.CloseRect.Y + tabRect.Y, this.CloseRect.Width, this.CloseRect.Height);
            if (this.PageCloseLeftToRight)
            {
                closeRect = new System.Drawing.Rectangle(tabRect.Right - this.CloseRect.Width - this.CloseRect.X, this.CloseRect.Y + tabRect.Y, this.CloseRect.Width, this.CloseRect.Height);
            }
            if (closeRect.Contains(e.Location) && this.PageCloseVisble)
            {
                TabPageEventArgs closing = new TabPageEventArgs(this.SelectedTab);
                // A handler can cancel the close; the page is then left in place and the arrow
                // check below is skipped too.
                this.OnTabePageClosing(closing);
                if (closing.Cancel)
                {
                    return;
                }
                // The page reference is kept before removal so the closed event can still report
                // which page went away.
                TabPage closedPage = (TabPage)AsObject(this.SelectedTab);
                this.TabPages.Remove(this.SelectedTab);
                this.OnTabePageClosed(new TabPageEventArgs(closedPage));
            }
            if (this.PageArrowRect.Contains(e.Location) && this.PageArrowVisble)
            {
                // The menu itself opens on the next paint of the selected tab, which sees this
                // flag.
                this.IsArrowPressed = true;
                this.Invalidate(this.PageArrowRect);
            }
        }
    }
}

/*
 * Paints the tab strip. PaintTabItem first clips out the native scroll-button window, then draws
 * an optional header image along the tab side. It then walks every tab page, picking normal, hover
 * or selected colors and images, and draws the background from images or a gradient, then the page
 * image and text, then an optional close button. In image mode the selected tab can also show a
 * drop-down arrow and open the page's context menu while IsArrowPressed is set; cms_Closed clears
 * that flag when the menu closes. HotTabIndex, closeHoverTabIndex, PageArrowRect and
 * IsArrowPressed come from the mouse handlers, so each paint reflects the state they last left.
 */
namespace CCWin.SkinControl
{
    using CCWin;
    using CCWin.Win32;
    using CCWin.Win32.Struct;
    using System;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Text;
    using System.Windows.Forms;

    public partial class SkinTabControl : System.Windows.Forms.TabControl
    {
        /// <summary>
        /// Called at the end of PaintTabBackground, after the control and header backgrounds are
        /// filled, so every tab is drawn on top of them.
        /// </summary>
        private void PaintTabItem(PaintEventArgs e)
        {
            Graphics g = (Graphics)GetPaintGraphics(e);
            SetTextRenderingHint(g, TextRenderingHint.ClearTypeGridFit);
            // The design-mode hover test below checks MouseLocation, and OnMouseMove returns early
            // in design mode, so the point is refreshed here from the cursor.
            MouseLocation = ConvertPointToClient(this, GetMousePosition());
            bool clipped = false;
            TabAlignment alignment = GetTabAlignment(this);
            bool horizontal = alignment == TabAlignment.Top || alignment == TabAlignment.Bottom;
            // Never changed below; only the tab gradient in Draw mode uses it.
            LinearGradientMode mode = LinearGradientMode.Vertical;

            // Keep the native scroll buttons out of the painted area.
            if (horizontal)
            {
                // Clipping happens only when the handle is non-zero and the window is visible;
                // otherwise clipped stays false and nothing is reset at the end.
                IntPtr handle = GetUpDownHandle();
                if (IsHandleNotEqual(handle, IntPtr.Zero) && NativeMethods.IsWindowVisible(handle))
                {
                    RECT windowRect = new RECT();
                    NativeMethods.GetWindowRect(handle, ref windowRect);
                    // GetWindowRect yields screen coordinates, so the rectangle is converted to
                    // client coordinates before it is used as a clip.
                    Rectangle buttonsRect = CreateRectangleFromLTRB(windowRect.Left, windowRect.Top, windowRect.Right, windowRect.Bottom);
                    buttonsRect = ConvertRectangleToClient(this, buttonsRect);
                    // Only Y and Height are replaced, so the excluded strip keeps the buttons' own
                    // X and width but spans the full tab row.
                    switch (GetTabAlignment(this))
                    {
                        case TabAlignment.Bottom:
                            buttonsRect.Y = GetDisplayRectangle(this).Height - GetDisplayRectangle2(this).Height;
                            break;
                        case TabAlignment.Top:
                            buttonsRect.Y = 0;
                            break;
                    }
                    buttonsRect.Height = GetDisplayRectangle(this).Height;
                    // With Exclude, nothing drawn later in this call lands on the buttons; the
                    // clip is reset at the end.
                    SetClipRegion(g, buttonsRect, CombineMode.Exclude);
                    clipped = true;
                }
            }

            // The header band lies along the side holding the tabs. Example: with a 300x200
            // control, ItemSize 80x24 and Bottom alignment, the location is (0,176) and the size
            // is 300x24. For Left or Right, the band is ItemSize.Width wide and full height.
            if (HeadBack != null)
            {
                Point headLocation;
                Size headSize;
                switch (alignment)
                {
                    case TabAlignment.Bottom:
                        headLocation = new Point(0, GetControlHeight(this) - GetItemSize(this).Height);
                        break;
                    case TabAlignment.Right:
                        headLocation = new Point(GetControlWidth(this) - GetItemSize(this).Width, 0);
                        break;
                    default:
                        headLocation = new Point(0, 0);
                        break;
                }
                switch (alignment)
                {
                    case TabAlignment.Left:
                    case TabAlignment.Right:
                        headSize = new Size(GetItemSize(this).Width, GetControlHeight(this));
                        break;
                    default:
                        headSize = new Size(GetControlWidth(this), GetItemSize(this).Height);
                        break;
                }
                Rectangle headRect = new Rectangle(headLocation, headSize);
                // HeadPalace selects DrawImageRect with the HeadBackRectangle source values;
                // otherwise the whole image is drawn into headRect.
                if (HeadPalace)
                {
                    DrawImageRect(g, (Bitmap)HeadBack, headRect, CreateRectangleFromLTRB(HeadBackRectangle.X, HeadBackRectangle.Y, HeadBackRectangle.Width, HeadBackRectangle.Height), 1, 1);
                }
                else
                {
                    DrawImageInRect(g, HeadBack, headRect);
                }
            }

            for (int index = 0; index < GetTabCount(this); index++)
            {
                TabPage page = (TabPage)GetTabPageAt(TabPages, index);
                Rectangle rect = GetTabRectangle(this, index);
                // Same stretch formula as GetTabRectClient, so hit tests match the painted tabs.
                // Example: width 300 and 4 tabs give itemWidth 75; in a non-Draw mode the offset
                // is 2, so tab 2 starts at x=152.
                if (ItemStretch && GetControlWidth(this) > 0 && horizontal)
                {
                    int itemWidth = GetControlWidth(this) / GetTabCount(this);
                    int itemHeight = GetItemSize(this).Height;
                    int itemOffset = DrawType == DrawStyle.Draw ? 0 : 2;
                    rect = new Rectangle(index * itemWidth + itemOffset, rect.Y, itemWidth, itemHeight);
                }

                // At run time hover comes from HotTabIndex, which OnMouseMove sets; in design mode
                // it is a plain geometry test.
                bool hover = IsInDesignMode(this) ? rect.Contains(MouseLocation) : index == HotTabIndex;
                bool selected = GetSelectedIndex(this) == index;
                Color baseColor = pageBaseColor;
                Color backColor = pageBorderColor;
                Image backImage = PageNorml;
                Color textColor = PageNormlTxtColor;
                Image arrowImage = null;
                Point mousePoint = ConvertPointToClient(this, GetMousePosition());

                // Selected takes precedence over hover. Both derive their base color from
                // pageBaseColor through OffsetColor, selected with negative offsets and hover with
                // positive ones.
                if (selected)
                {
                    baseColor = OffsetColor(pageBaseColor, 0, -45, -30, -14);
                    backImage = PageDown;
                    textColor = PageDownTxtColor;
                }
                else if (hover)
                {
                    baseColor = OffsetColor(pageBaseColor, 0, 35, 24, 9);
                    backImage = PageHover;
                    textColor = PageHoverTxtColor;
                }

                if (DrawType == DrawStyle.Img)
                {
                    // Shifts the tab by (-2,-2), or by +1 on the axis of Right or Bottom
                    // alignment, the same shift GetTabRectClient applies for mouse hit tests.
                    rect.Offset(alignment == TabAlignment.Right ? 1 : -2, alignment == TabAlignment.Bottom ? 1 : -2);
                    if (backImage != null)
                    {
                        if (PagePalace)
                        {
                            DrawImageRect(g, (Bitmap)backImage, rect, CreateRectangleFromLTRB(PageBackRectangle.X, PageBackRectangle.Y, PageBackRectangle.Width, PageBackRectangle.Height), 1, 1);
                        }
                        else
                        {
                            DrawStretchedImage(g, backImage, rect);
                        }
                    }

                    // PageArrowRect keeps its previous value until the mouse is over the selected
                    // tab, so menuLocation can come from an earlier paint.
                    if (selected && PageArrowVisble)
                    {
                        Point menuLocation = ConvertPointToScreen(this, new Point(PageArrowRect.Left, PageArrowRect.Top + PageArrowRect.Height + 5));
                        ContextMenuStrip menu = (ContextMenuStrip)GetContextMenuStrip(GetTabPageAt(TabPages, index));
                        if (menu != null)
                        {
                            // Removing before adding keeps exactly one cms_Closed subscription,
                            // however many times this paints.
                            RemoveClosedHandler(menu, new ToolStripDropDownClosedEventHandler(cms_Closed));
                            AddClosedHandler(menu, new ToolStripDropDownClosedEventHandler(cms_Closed));
                            // Keeps the menu inside the primary screen's working area. Example:
                            // working width 1920, menu width 200 and X 1750 give 1950 > 1900, so X
                            // becomes 1920-200-50=1670.
                            if (menuLocation.X + GetControlWidthValue(menu) > GetScreenWorkingArea(GetPrimaryScreen()).Width - 20)
                            {
                                menuLocation.X = GetScreenWorkingArea(GetPrimaryScreen()).Width - GetControlWidthValue(menu) - 50;
                            }

                            // Pressed shows the down image and the menu, wherever the mouse is.
                            // Hovering without a press shows the hover image. The arrow rectangle
                            // is rebuilt only while the mouse is over the tab: image width, at the
                            // tab's right edge, full tab height.
                            if (rect.Contains(mousePoint))
                            {
                                if (IsArrowPressed)
                                {
                                    arrowImage = pageArrowDownImage;
                                    // IsArrowPressed stays true until cms_Closed clears it, so
                                    // each repaint before the menu closes reaches this call again.
                                    ShowAtPoint(menu, menuLocation);
                                }
                                else
                                {
                                    arrowImage = pageArrowHoverImage;
                                }
                                PageArrowRect = new Rectangle(rect.X + rect.Width - GetImageWidth(arrowImage), rect.Y, GetImageWidth(arrowImage), rect.Height);
                            }
                            else if (IsArrowPressed)
                            {
                                arrowImage = pageArrowDownImage;
                                ShowAtPoint(menu, menuLocation);
                            }

                            if (arrowImage != null)
                            {
                                if (PageArrowPalace)
                                {
                                    DrawImageRect(g, (Bitmap)arrowImage, PageArrowRect, CreateRectangleFromLTRB(PageArrowRectangle.X, PageArrowRectangle.Y, PageArrowRectangle.Width, PageArrowRectangle.Height), 1, 1);
                                }
                                else
                                {
                                    DrawStretchedImage(g, arrowImage, PageArrowRect);
                                }
                            }
                        }
                    }
                }
                else if (DrawType == DrawStyle.Draw)
                {
                    // Draw mode paints a gradient from baseColor to the border color and does not
                    // apply the image-mode offset.
                    DrawTabBackground(g, rect, baseColor, backColor, 0.45f, mode);
                }
                else
                {
                    // Any other draw type gets only the positional shift, so its image and text
                    // line up with image mode.
                    rect.Offset(alignment == TabAlignment.Right ? 1 : -2, alignment == TabAlignment.Bottom ? 1 : -2);
                }

                Rectangle imageRect;
                Rectangle textRect;
                // The page image and text are laid out inside the final tab rectangle, then
                // ImgTxtOffset moves both by the same amount.
                LayoutPageRectangles(page, rect, out imageRect, out textRect);
                imageRect.X = imageRect.X + ImgTxtOffset.X;
                imageRect.Y = imageRect.Y + ImgTxtOffset.Y;
                textRect.X = textRect.X + ImgTxtOffset.X;
                textRect.Y = textRect.Y + ImgTxtOffset.Y;
                DrawTabImage(g, page, imageRect, selected, hover);
                // Text uses the page's own font and RightToLeft setting and the control-wide
                // PageTextAlign.
                DrawTextWithFormat(g, GetControlText(page), GetControlFont(page), textRect, textColor, GetTextFormatFlags(PageTextAlign, GetRightToLeft(page) == RightToLeft.Yes, page));

                if (PageCloseVisble)
                {
                    // CloseRect X and Y are relative to the tab's top-left corner, or with
                    // PageCloseLeftToRight X is measured from the right edge. Example: a tab at
                    // X=100 and width 80 with CloseRect (5,4,12,12) gives X=105, or 180-12-5=163
                    // when anchored right. OnMouseMove and OnMouseDown use the same formula.
                    Rectangle closeRect = new Rectangle(CloseRect.X + rect.X, CloseRect.Y + rect.Y, CloseRect.Width, CloseRect.Height);
                    if (PageCloseLeftToRight)
                    {
                        closeRect = new Rectangle(rect.Right - CloseRect.Width - CloseRect.X, CloseRect.Y + rect.Y, CloseRect.Width, CloseRect.Height);
                    }
                    // closeHoverTabIndex is set by OnMouseMove and is -1 when no close button is
                    // under the mouse.
                    bool closeHover = closeHoverTabIndex == index;
                    if (DrawType == DrawStyle.Draw)
                    {
                        Color closeColor = closeHover ? OffsetColor(pageBaseColor, 0, 35, 24, 9) : pageBaseColor;
                        DrawGradientBackground(g, closeRect, closeColor, backColor, 0.45f, true, LinearGradientMode.Vertical);
                        // The cross is two diagonals inset 3 px from the close rectangle's
                        // corners; the finally block releases the pen even if drawing throws.
                        Pen pen = new Pen(BlackColor());
                        try
                        {
                            Point point1 = new Point(closeRect.X + 3, closeRect.Y + 3);
                            Point point2 = new Point(closeRect.X + closeRect.Width - 3, closeRect.Y + closeRect.Height - 3);
                            DrawLinePoints(g, pen, point1, point2);
                            Point point3 = new Point(closeRect.X + 3, closeRect.Y + closeRect.Height - 3);
                            Point point4 = new Point(closeRect.X + closeRect.Width - 3, closeRect.Y + 3);
                            DrawLinePoints(g, pen, point3, point4);
                        }
                        finally
                        {
                            if (pen != null)
                            {
                                DisposeObject(pen);
                            }
                        }
                    }
                    else if (DrawType == DrawStyle.Img)
                    {
                        Image closeImage = closeHover ? PageCloseHover : PageCloseNormal;
                        if (closeImage != null)
                        {
                            DrawImageInRect(g, closeImage, closeRect);
                        }
                    }
                }
            }

            // Reset only when the scroll buttons were excluded above, so the graphics clip is left
            // as it came in otherwise.
            if (clipped)
            {
                ResetClipRegion(g);
            }
        }

        /// <summary>
        /// Subscribed during painting. Clearing the pressed flag stops the next paint from
        /// reopening the menu, and only the arrow area is repainted.
        /// </summary>
        private void cms_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.IsArrowPressed = false;
            InvalidateRegion(this, this.PageArrowRect);
        }
    }
}

/*
 * Repaints tool strips, menu bars, drop-down menus, split, drop-down and overflow buttons, grips
 * and the status-strip sizing grip, taking colors, radii, text offsets and optional state bitmaps
 * from one ToolStripColorTable held in the ColorTable property. Each override first checks the
 * strip kind (ToolStripDropDown, MenuStrip, ToolStripOverflow) and the item state (Selected,
 * Pressed, Checked, ButtonPressed). It then paints through SkinPainter, GraphicsPathHelper,
 * ImageDrawRect or ControlPaintEx, or hands the event back to the ToolStripRenderer base. The
 * color table is the only state shared between calls, so replacing it changes every later paint.
 * Most overrides set ClearTypeGridFit on the Graphics before drawing. Painting a drop-down's
 * background also reshapes that drop-down's window region each time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Resources;
using CCWin.SkinClass;
using SkinRendering.ToolStripPainting;

namespace CCWin.SkinControl
{
    /// <summary>
    /// ToolStrip 默认渲染器
    /// </summary>
    public partial class ProfessionalToolStripRendererEx : ToolStripRenderer
    {
        /// <summary>
        /// Backs ColorTable; nothing checks it for null, so every render method dereferences it and
        /// a null table fails at paint time.
        /// </summary>
        private ToolStripColorTable colorTable;

        /// <summary>
        /// Starts with a fresh ToolStripColorTable so the renderer can paint without any setup.
        /// </summary>
        public ProfessionalToolStripRendererEx() : base()
        {
            ColorTable = new ToolStripColorTable();
        }

        /// <summary>
        /// Uses the given table as it is; null is not rejected here.
        /// </summary>
        public ProfessionalToolStripRendererEx(ToolStripColorTable colorTable)
            : base()
        {
            ColorTable = colorTable;
        }

        /// <summary>
        /// The setter invalidates no strip, so a new table shows only when the framework next
        /// repaints.
        /// </summary>
        public ToolStripColorTable ColorTable
        {
            get { return colorTable; }
            set { colorTable = value; }
        }

        #region 背景渲染
        /// <summary>
        /// GDI SetPixel takes a Win32 COLORREF, which is why DrawGripper converts colors with
        /// ColorTranslator.ToWin32 before calling it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern uint SetPixel(IntPtr hdc, int X, int Y, int crColor);

        /// <summary>
        /// Fills the background of the whole strip: drop-downs get a flat fill, any other strip
        /// gets a gradient.
        /// </summary>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics g = e.Graphics;
            //文字抗锯齿
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Rectangle bounds = e.AffectedBounds;

            // For drop-downs the window region is rebuilt from BackRadius and RadiusStyle on every
            // paint, so the corners cut by the region match the rounded border drawn in
            // OnRenderToolStripBorder.
            if (toolStrip is ToolStripDropDown)
            {
                RegionHelper.CreateRegion(toolStrip, bounds, ColorTable.BackRadius, ColorTable.RadiusStyle);
                // try/finally with a null check does the same job as a using block: the brush is
                // disposed even if the fill throws.
                Brush brush = null;
                try
                {
                    brush = new SolidBrush(ColorTable.Back);
                    g.FillRectangle(brush, bounds);
                }
                finally
                {
                    if (brush != null)
                        brush.Dispose();
                }
            }
            else
            {
                // The gradient runs across the strip: a horizontal strip gets a top-to-bottom
                // gradient, a vertical strip a left-to-right one.
                LinearGradientMode mode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
                // Base fills, ItemBorder and Back go in as the other colors, and 0.35 is the ratio
                // passed to PaintGradientAtRatio; the two false flags are passed as they stand.
                SkinPainter.PaintGradientAtRatio(g, bounds, ColorTable.Base, ColorTable.ItemBorder, ColorTable.Back, ColorTable.RadiusStyle, ColorTable.BackRadius, 0.35f, false, false, mode);
            }
        }
        #endregion

        #region 图片背景渲染
        /// <summary>
        /// Paints the icon column of drop-down menus; the margin of any other strip is left to the
        /// base renderer.
        /// </summary>
        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Rectangle bounds = e.AffectedBounds;

            if (toolStrip is ToolStripDropDown)
            {
                // The margin is moved 2 pixels inward from the strip edge, left in right-to-left
                // menus and right otherwise. OnRenderItemImage and OnRenderItemCheck apply the
                // same 2-pixel shift so icons stay aligned with this column.
                bool isRightToLeft = toolStrip.RightToLeft == RightToLeft.Yes;
                Rectangle imageMargin = bounds;  //图片

                if (isRightToLeft)
                {
                    imageMargin.X -= 2;
                }
                else
                {
                    imageMargin.X += 2;
                }
                // Trims 1 pixel top and bottom; for AffectedBounds (0,0,24,100) in a left-to-right
                // menu this gives (2,1,24,98).
                imageMargin.Y += 1;
                imageMargin.Height -= 2;

                #region 弹出菜单背景

                Brush gradientBrush = null;
                try
                {
                    // The brush is built on the once-trimmed rectangle at 90 degrees, so it runs
                    // top to bottom from TitleColor to Back, before the second trim below.
                    gradientBrush = new LinearGradientBrush(imageMargin, ColorTable.TitleColor, ColorTable.Back, 90.0f);
                    Blend blend = new Blend();
                    // At 20% of the height the color has moved only 10% toward Back and reaches
                    // 90% at the bottom, so most of the column stays close to TitleColor.
                    blend.Positions = new float[] { 0.0f, 0.2f, 1.0f };
                    blend.Factors = new float[] { 0.0f, 0.1f, 0.9f };
                    ((LinearGradientBrush)gradientBrush).Blend = blend;
                    // A second 1-pixel trim top and bottom; the example becomes (2,2,24,96) and
                    // the filled path is built on that.
                    imageMargin.Y += 1;
                    imageMargin.Height -= 2;
                    // Rounded with TitleRadius and TitleRadiusStyle, independent of the menu's own
                    // BackRadius.
                    GraphicsPath path = GraphicsPathHelper.CreatePath(imageMargin, ColorTable.TitleRadius, ColorTable.TitleRadiusStyle, false);
                    try
                    {
                        using (SmoothingModeGraphics g = new SmoothingModeGraphics(graphics))
                        {
                            //是否显示渐变颜色
                            if (ColorTable.TitleAnamorphosis)
                            {
                                // TitleAnamorphosis picks the gradient; otherwise the same path
                                // gets a solid TitleColor fill and the gradient brush is only
                                // disposed.
                                graphics.FillPath(gradientBrush, path);
                            }
                            else
                            {
                                using (Brush brush = new SolidBrush(ColorTable.TitleColor))
                                {
                                    graphics.FillPath(brush, path);
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (path != null)
                            path.Dispose();
                    }
                }
                finally
                {
                    if (gradientBrush != null)
                        gradientBrush.Dispose();
                }
                #endregion
            }
            else
            {
                // Non-drop-down strips keep the default margin painting.
                base.OnRenderImageMargin(e);
            }
        }

        #endregion

        #region 菜单背景渲染

        //绘制菜单边框
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Drop-downs get a rounded border in DropDownImageSeparator plus an inner line in
            // Back; other strips use the base border.
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Rectangle bounds = e.AffectedBounds;

            if (toolStrip is ToolStripDropDown)
            {
                // With square corners the right and bottom edges are pulled in by one pixel,
                // because a stroke along a rectangle's outline covers one pixel past Width and
                // Height and would fall outside the surface.
                if (ColorTable.RadiusStyle == RoundStyle.None)
                {
                    bounds.Width -= 1;
                    bounds.Height -= 1;
                }

                using (SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics))
                using (GraphicsPath path = GraphicsPathHelper.CreatePath(bounds, ColorTable.BackRadius, ColorTable.RadiusStyle, true))
                using (Pen pen = new Pen(ColorTable.DropDownImageSeparator))
                {
                    // The path is widened by the pen before stroking, so the line follows both
                    // edges of the widened outline and not just the single edge.
                    path.Widen(pen);
                    graphics.DrawPath(pen, path);
                }

                // Overflow drop-downs stop after the outer border and get no inner line.
                if (toolStrip is ToolStripOverflow)
                    return;

                // The inner line sits one pixel inside the outer one in the menu's Back color,
                // separating the border from the content area.
                bounds.Inflate(-1, -1);
                using (GraphicsPath innerPath = GraphicsPathHelper.CreatePath(bounds, ColorTable.BackRadius, ColorTable.RadiusStyle, true))
                using (Pen pen = new Pen(ColorTable.Back))
                {
                    graphics.DrawPath(pen, innerPath);
                }
            }
            else
            {
                // Tool strips and menu bars keep the default border.
                base.OnRenderToolStripBorder(e);
            }
        }
        #endregion


        #region 菜单项背景渲染

        /// <summary>
        /// Paints the highlight behind menu items: menu-bar items on hover and press, drop-down
        /// items only on hover.
        /// </summary>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripItem item = e.Item;

            // Disabled items get no background at all, not even the base one.
            if (!item.Enabled)
                return;

            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Item-local coordinates: the item's Graphics starts at the item's own top-left
            // corner.
            Rectangle bounds = new Rectangle(Point.Empty, e.Item.Size);

            // On a menu bar Selected is tested before Pressed, so an item that is both gets the
            // hover color ItemHover.
            if (toolStrip is MenuStrip)
            {
                LinearGradientMode mode = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;

                if (item.Selected)
                {
                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.ItemHover, ColorTable.ItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, true, true, mode);
                }
                else if (item.Pressed)
                {
                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.ItemPressed, ColorTable.ItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, true, true, mode);
                }
                else
                    base.OnRenderMenuItemBackground(e);
            }
            else if (toolStrip is ToolStripDropDown)
            {
                // Drop-down highlight geometry, traced for a 100x22 item: (-2,0,105,23) becomes
                // (2,0,97,22) after the shifts, leaving 2 pixels free on the left and 1 on the
                // right.
                bounds = new Rectangle(new Point(-2, 0), new Size(e.Item.Size.Width + 5, e.Item.Size.Height + 1));
                bounds.X += 4;
                bounds.Width -= 8;                  //左右菜单框间隔
                bounds.Height -= 1;

                if (item.Selected)
                {
                    // Drop-down items use the Item* radius, border and anamorphosis settings and
                    // always a top-to-bottom gradient, whatever the strip orientation.
                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.ItemHover, ColorTable.ItemBorder, ColorTable.Back, ColorTable.ItemRadiusStyle, ColorTable.ItemRadius, ColorTable.ItemBorderShow, ColorTable.ItemAnamorphosis, LinearGradientMode.Vertical);
                }
                else
                    base.OnRenderMenuItemBackground(e);
            }
            else
                base.OnRenderMenuItemBackground(e);
        }
        #endregion

        #region 菜单项图标背景渲染

        /// <summary>
        /// Draws menu-item icons in drop-downs, shifted to line up with the icon column painted in
        /// OnRenderImageMargin.
        /// </summary>
        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (toolStrip is ToolStripDropDown && e.Item is ToolStripMenuItem)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)e.Item;
                // Checked items return here, so their image is skipped and only what
                // OnRenderItemCheck paints stays in that spot.
                if (menuItem.Checked)
                    return;

                Rectangle bounds = e.ImageRectangle;
                // The same 2-pixel inward shift as the image margin, mirrored for right-to-left
                // items.
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    bounds.X -= 2;
                }
                else
                {
                    bounds.X += 2;
                }

                // New event args are built because ImageRectangle cannot be set on the incoming
                // ones; the base renderer then draws the image into the shifted rectangle while
                // the InterpolationModeGraphics wrapper is open.
                using (InterpolationModeGraphics ig = new InterpolationModeGraphics(graphics))
                {
                    ToolStripItemImageRenderEventArgs args = new ToolStripItemImageRenderEventArgs(graphics, e.Item, e.Image, bounds);
                    base.OnRenderItemImage(args);
                }
                return;
            }

            // Items outside drop-downs, and non-menu items, use the default image drawing.
            base.OnRenderItemImage(e);
        }
        #endregion

        #region 菜单文本渲染
        /// <summary>
        /// Positions and colors item text, and can replace it with an image from
        /// SkinTools.ImageLightEffect on non-drop-down strips.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            //文字抗锯齿
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            ToolStrip toolStrip = e.ToolStrip;
            ToolStripItem item = e.Item;

            // Every item's text rectangle is shifted by BaseForeOffset, drop-downs included; an
            // offset of (1,2) moves a rectangle at (10,3) to (11,5).
            e.TextRectangle = new Rectangle(new Point(e.TextRectangle.X + ColorTable.BaseForeOffset.X, e.TextRectangle.Y + ColorTable.BaseForeOffset.Y), e.TextRectangle.Size);

            // With SkinAllColor the table decides the text color: Fore/HoverFore in drop-downs,
            // BaseFore/BaseHoverFore elsewhere. When it is false the TextColor that came with the
            // event is kept.
            if (ColorTable.SkinAllColor)
            {
                if (toolStrip is ToolStripDropDown)
                    e.TextColor = item.Selected ? ColorTable.HoverFore : ColorTable.Fore;
                else
                    e.TextColor = item.Selected ? ColorTable.BaseHoverFore : ColorTable.BaseFore;
            }

            // Items with empty text skip this path, as do all drop-down items; for the rest the
            // returned image is drawn instead of the normal text.
            if (!(toolStrip is ToolStripDropDown) && ColorTable.BaseForeAnamorphosis && !string.IsNullOrEmpty(item.Text))
            {
                // The image is disposed right after drawing, so ImageLightEffect must return an
                // image this method may own.
                using (Image image = SkinTools.ImageLightEffect(item.Text, item.Font, e.TextColor, ColorTable.BaseForeAnamorphosisColor, ColorTable.BaseForeAnamorphosisBorder))
                {
                    // The image is pulled up and left by half the border width using integer
                    // division; a border of 5 moves it by 2 pixels.
                    e.Graphics.DrawImage(image, e.TextRectangle.Left - ColorTable.BaseForeAnamorphosisBorder / 2, e.TextRectangle.Top - ColorTable.BaseForeAnamorphosisBorder / 2);
                }
                // Returning here skips base.OnRenderItemText, so the text is not drawn a second
                // time over the image.
                return;
            }

            // Base drawing uses the shifted rectangle and whatever color was chosen above.
            base.OnRenderItemText(e);
        }
        #endregion

        #region 菜单前图标渲染
        /// <summary>
        /// Draws a custom check box for drop-down menu items; other items get the default check
        /// rendering.
        /// </summary>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (toolStrip is ToolStripDropDown && e.Item is ToolStripMenuItem)
            {
                //检查状态下图背景颜色
                Rectangle bounds = e.ImageRectangle;
                // The same 2-pixel inward shift as the icon column, then a fixed 13-pixel width;
                // ImageRectangle (2,2,16,16) in a left-to-right menu becomes (4,3,13,13).
                if (e.Item.RightToLeft == RightToLeft.Yes)
                {
                    bounds.X -= 2;
                }
                else
                {
                    bounds.X += 2;
                }
                bounds.Width = 13;
                bounds.Y += 1;
                bounds.Height -= 3;

                using (SmoothingModeGraphics s = new SmoothingModeGraphics(graphics))
                {
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.AddRectangle(bounds);
                        // White sits at the centre and a lightened Back at the edge; with this
                        // blend the color is halfway to white 30% of the way in from the edge.
                        using (PathGradientBrush brush = new PathGradientBrush(path))
                        {
                            brush.CenterColor = Color.White;
                            brush.SurroundColors = new Color[] { ControlPaint.Light(ColorTable.Back) };

                            Blend blend = new Blend();
                            blend.Positions = new float[] { 0.0f, 0.3f, 1.0f };
                            blend.Factors = new float[] { 0.0f, 0.5f, 1.0f };
                            brush.Blend = blend;

                            graphics.FillRectangle(brush, bounds);
                        }
                    }

                    // The box outline uses the same lightened Back, and DrawCheckedFlag then draws
                    // the mark in Fore over the fill.
                    using (Pen pen = new Pen(ControlPaint.Light(ColorTable.Back)))
                    {
                        graphics.DrawRectangle(pen, bounds);
                    }
                    ControlPaintEx.DrawCheckedFlag(graphics, bounds, ColorTable.Fore);
                }
                // Returning skips the base check drawing so the default check does not appear over
                // the custom box.
                return;
            }

            base.OnRenderItemCheck(e);
        }
        #endregion

        #region 下箭头渲染
        /// <summary>
        /// Enabled items get ColorTable.Arrow; disabled items keep the color supplied with the
        /// event. DrawArrow calls from this class pass through here as well.
        /// </summary>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            if (e.Item.Enabled)
            {
                e.ArrowColor = ColorTable.Arrow;
            }
            base.OnRenderArrow(e);
        }
        #endregion

        #region 分离线
        /// <summary>
        /// Separators in drop-downs start after the icon column; other strips use the full content
        /// rectangle.
        /// </summary>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            Rectangle bounds = e.Item.ContentRectangle;
            Graphics graphics = e.Graphics;

            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            if (toolStrip is ToolStripDropDown)
            {
                if (e.Item.RightToLeft != RightToLeft.Yes)
                {
                    bounds.X += 26;
                }
                bounds.Width -= 28;
            }

            // The dark line uses BaseItemSplitter, the highlight line
            // SystemColors.ControlLightLight, and both fade into Back at the ends.
            RenderSeparatorLine(graphics, bounds, ColorTable.BaseItemSplitter, ColorTable.Back, SystemColors.ControlLightLight, e.Vertical);
        }

        /// <summary>
        /// 画分隔线:中间一条 baseColor 线,旁边一条 shadowColor 亮线,两端渐隐到 backColor
        /// </summary>
        internal void RenderSeparatorLine(Graphics g, Rectangle bounds, Color baseColor, Color backColor, Color shadowColor, bool vertical)
        {
            // The line is centred across the bounds and runs from 2 pixels in at one end to 3
            // pixels in at the other; horizontal bounds (26,0,92,6) give (28,3) to (115,3).
            Point start = vertical ? new Point(bounds.X + bounds.Width / 2, bounds.Y + 2) : new Point(bounds.X + 2, bounds.Y + bounds.Height / 2);
            Point end = vertical ? new Point(start.X, bounds.Bottom - 3) : new Point(bounds.Right - 3, start.Y);
            // Identical endpoints leave nothing to draw and would give the gradient brushes no
            // direction.
            if (start == end)
                return;
            Blend blend = new Blend();
            blend.Positions = new float[] { 0f, 0.2f, 0.5f, 0.8f, 1f };
            // Factor 0 means pure backColor, so the line is invisible at both ends, 80% toward the
            // line color at 20% and 80% of its length, and full color in the middle.
            blend.Factors = new float[] { 0f, 0.8f, 1f, 0.8f, 0f };
            using (LinearGradientBrush brush = new LinearGradientBrush(start, end, backColor, baseColor))
            using (LinearGradientBrush shadowBrush = new LinearGradientBrush(start, end, backColor, shadowColor))
            {
                brush.Blend = blend;
                shadowBrush.Blend = blend;
                using (Pen pen = new Pen(brush))
                    g.DrawLine(pen, start, end);
                // The highlight line is drawn one pixel to the right of a vertical line or one
                // pixel below a horizontal one.
                Size offset = vertical ? new Size(1, 0) : new Size(0, 1);
                using (Pen pen = new Pen(shadowBrush))
                    g.DrawLine(pen, start + offset, end + offset);
            }
        }
        #endregion

        #region 绘制菜单单击按钮
        /// <summary>
        /// Paints ToolStripButton backgrounds: checked, hover/pressed and normal states, each from
        /// a table bitmap if set and from a gradient otherwise.
        /// </summary>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripButton item = e.Item as ToolStripButton;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Items that are not ToolStripButtons get no background, not even the base one.
            if (item == null)
                return;

            LinearGradientMode gm = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            Rectangle backRect = ColorTable.BackRectangle;
            // lrRect is the rectangle passed with every state bitmap to ImageDrawRect.DrawRect,
            // built from BackRectangle's four values as left, top, right and bottom.
            Rectangle lrRect = Rectangle.FromLTRB(backRect.X, backRect.Y, backRect.Width, backRect.Height);

            using (SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics))
            {
                Rectangle bounds = new Rectangle(Point.Empty, item.Size);

                // A background image is painted first, clipped to ContentRectangle while the item
                // is selected and to the full item otherwise.
                if (item.BackgroundImage != null)
                {
                    Rectangle clipRect = item.Selected ? item.ContentRectangle : bounds;
                    ControlPaintEx.DrawBackgroundImage(graphics, item.BackgroundImage, ColorTable.Back, item.BackgroundImageLayout, bounds, clipRect);
                }

                // Checked and indeterminate buttons default to a lightened ItemHover. Selected
                // switches to ItemHover, and Pressed, tested last, wins with ItemPressed and the
                // BaseItemDown bitmap.
                if (item.CheckState != CheckState.Unchecked)
                {
                    // The table's state images are cast to Bitmap, so a non-Bitmap image there
                    // makes the cast throw.
                    Bitmap backBitmap = (Bitmap)ColorTable.BaseItemMouse;
                    Color backColor = ControlPaint.Light(ColorTable.ItemHover);
                    if (item.Selected)
                    {
                        backColor = ColorTable.ItemHover;
                        backBitmap = (Bitmap)ColorTable.BaseItemMouse;
                    }
                    if (item.Pressed)
                    {
                        backColor = ColorTable.ItemPressed;
                        backBitmap = (Bitmap)ColorTable.BaseItemDown;
                    }

                    // A missing state bitmap, for example no BaseItemDown while pressed, falls
                    // back to the gradient in the color picked above.
                    if (backBitmap != null)
                    {
                        ImageDrawRect.DrawRect(graphics, backBitmap, bounds, lrRect, 1, 1);
                    }
                    else
                    {
                        SkinPainter.PaintGradientWithRadius(graphics, bounds, backColor, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);
                    }
                }
                else if (item.Selected)
                {
                    // Unchecked buttons under the mouse use BaseItemDown/BaseItemMouse bitmaps, or
                    // BaseItemPressed/BaseItemHover colors, not the Item* colors of the checked
                    // path.
                    Bitmap backBitmap = item.Pressed ? (Bitmap)ColorTable.BaseItemDown : (Bitmap)ColorTable.BaseItemMouse;
                    if (backBitmap != null)
                    {
                        ImageDrawRect.DrawRect(graphics, backBitmap, bounds, lrRect, 1, 1);
                    }
                    else
                    {
                        Color backColor = item.Pressed ? ColorTable.BaseItemPressed : ColorTable.BaseItemHover;
                        SkinPainter.PaintGradientWithRadius(graphics, bounds, backColor, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);
                    }
                }
                else
                {
                    // In the normal state only the BaseItemNorml bitmap is drawn; with no bitmap
                    // the strip's own background shows through.
                    if (ColorTable.BaseItemNorml != null)
                    {
                        ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemNorml, bounds, lrRect, 1, 1);
                    }

                    // Buttons inside the overflow drop-down get a solid ItemHover fill, drawn
                    // after any BaseItemNorml bitmap.
                    if (toolStrip is ToolStripOverflow)
                    {
                        using (Brush brush = new SolidBrush(ColorTable.ItemHover))
                        {
                            graphics.FillRectangle(brush, bounds);
                        }
                    }
                }
            }
        }
        #endregion

        #region 下接按钮
        /// <summary>
        /// Paints drop-down button backgrounds in pressed, hover, overflow and normal states.
        /// </summary>
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripDropDownItem item = e.Item as ToolStripDropDownItem;
            // Other item types get nothing, not even the base background.
            if (item == null)
                return;

            LinearGradientMode gm = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;

            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            Rectangle backRect = ColorTable.BackRectangle;
            Rectangle lrRect = Rectangle.FromLTRB(backRect.X, backRect.Y, backRect.Width, backRect.Height);

            using (SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics))
            {
                Rectangle bounds = new Rectangle(Point.Empty, item.Size);

                // Pressed counts only when the button has child items; a pressed button without
                // children falls through to the Selected test.
                if (item.Pressed && item.HasDropDownItems)
                {
                    if (ColorTable.BaseItemDown == null)
                    {
                        SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.BaseItemPressed, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);
                    }
                    else
                    {
                        ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemDown, bounds, lrRect, 1, 1);
                    }
                }
                else if (item.Selected)
                {
                    if (ColorTable.BaseItemMouse == null)
                    {
                        SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.BaseItemHover, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);
                    }
                    else
                    {
                        ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemMouse, bounds, lrRect, 1, 1);
                    }
                }
                else if (toolStrip is ToolStripOverflow)
                {
                    Brush brush = null;
                    try
                    {
                        brush = new SolidBrush(ColorTable.Back);
                        graphics.FillRectangle(brush, bounds);
                    }
                    finally
                    {
                        if (brush != null)
                            brush.Dispose();
                    }
                }
                else
                {
                    // In the normal state the BaseItemNorml bitmap, if any, is drawn and then the
                    // base handler runs.
                    if (ColorTable.BaseItemNorml != null)
                    {
                        ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemNorml, bounds, lrRect, 1, 1);
                    }
                    base.OnRenderDropDownButtonBackground(e);
                }
            }
        }
        #endregion

        #region 下接分离按钮
        /// <summary>
        /// Paints split buttons in four states, then always draws the drop-down arrow on top.
        /// </summary>
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripSplitButton item = e.Item as ToolStripSplitButton;
            // Non-split items are handed to the base handler unchanged.
            if (item == null)
            {
                base.OnRenderSplitButtonBackground(e);
                return;
            }

            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            LinearGradientMode gm = toolStrip.Orientation == Orientation.Horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;

            Rectangle bounds = new Rectangle(Point.Empty, item.Size);
            // Created without a using block; it is disposed explicitly at the end, after the arrow
            // is drawn.
            SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics);

            // Computed from the strip's Enabled state, but DrawArrow passes through OnRenderArrow,
            // which replaces it with ColorTable.Arrow for enabled items.
            Color arrowColor = toolStrip.Enabled ? ColorTable.Fore : SystemColors.ControlDark;
            Rectangle backRect = ColorTable.BackRectangle;
            Rectangle lrRect = Rectangle.FromLTRB(backRect.X, backRect.Y, backRect.Width, backRect.Height);

            if (item.BackgroundImage != null)
            {
                Rectangle clipRect = item.Selected ? item.ContentRectangle : bounds;
                ControlPaintEx.DrawBackgroundImage(graphics, item.BackgroundImage, ColorTable.Back, item.BackgroundImageLayout, bounds, clipRect);
            }

            // Only the main part is pressed: without a BaseItemDown bitmap the whole item gets the
            // hover gradient, then the button part is clipped and painted in BaseItemPressed with
            // rounding on the left.
            if (item.ButtonPressed)
            {
                if (ColorTable.BaseItemDown != null)
                {
                    ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemDown, bounds, lrRect, 1, 1);
                }
                else
                {
                    Rectangle buttonBounds = item.ButtonBounds;
                    // The padding trims one pixel on every side except the splitter side. In a
                    // left-to-right button, ButtonBounds (0,0,30,22) becomes (1,1,29,20) and,
                    // after the Inflate below, (2,2,27,18).
                    Padding padding = item.RightToLeft == RightToLeft.Yes ? new Padding(0, 1, 1, 1) : new Padding(1, 1, 0, 1);
                    buttonBounds = LayoutUtils.DeflateRect(buttonBounds, padding);

                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.BaseItemHover, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);

                    buttonBounds.Inflate(-1, -1);
                    graphics.SetClip(buttonBounds);
                    SkinPainter.PaintRoundedGradient(graphics, buttonBounds, ColorTable.BaseItemPressed, ColorTable.BaseItemBorder, ColorTable.Back, RoundStyle.Left, false, true, gm);
                    // ResetClip clears the whole clip region, not just the one set above.
                    graphics.ResetClip();

                    // The splitter is a one-pixel vertical line at SplitterBounds.Left in
                    // BaseItemSplitter.
                    using (Pen pen = new Pen(ColorTable.BaseItemSplitter))
                        graphics.DrawLine(pen, item.SplitterBounds.Left, item.SplitterBounds.Top, item.SplitterBounds.Left, item.SplitterBounds.Bottom);
                }
            }
            else if (item.Pressed || item.DropDownButtonPressed)
            {
                if (ColorTable.BaseItemDown == null)
                {
                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.BaseItemPressed, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);
                }
                else
                {
                    ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemDown, bounds, lrRect, 1, 1);
                }
            }
            else if (item.Selected)
            {
                // Without a hover bitmap the gradient is drawn plus a splitter line; a
                // BaseItemMouse bitmap is drawn alone, with no splitter.
                if (ColorTable.BaseItemMouse == null)
                {
                    SkinPainter.PaintGradientWithRadius(graphics, bounds, ColorTable.BaseItemHover, ColorTable.BaseItemBorder, ColorTable.Back, ColorTable.BaseItemRadiusStyle, ColorTable.BaseItemRadius, ColorTable.BaseItemBorderShow, ColorTable.BaseItemAnamorphosis, gm);

                    using (Pen pen = new Pen(ColorTable.BaseItemSplitter))
                        graphics.DrawLine(pen, item.SplitterBounds.Left, item.SplitterBounds.Top, item.SplitterBounds.Left, item.SplitterBounds.Bottom);
                }
                else
                {
                    ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemMouse, bounds, lrRect, 1, 1);
                }
            }
            else if (ColorTable.BaseItemNorml != null)
            {
                ImageDrawRect.DrawRect(graphics, (Bitmap)ColorTable.BaseItemNorml, bounds, lrRect, 1, 1);
            }

            // The arrow is always drawn pointing down inside DropDownButtonBounds, whatever state
            // branch ran.
            DrawArrow(new ToolStripArrowRenderEventArgs(graphics, item, item.DropDownButtonBounds, arrowColor, ArrowDirection.Down));
            sg.Dispose();
        }
        #endregion

        #region 后背按钮
        /// <summary>
        /// Draws the overflow chevron: background first, then a small arrow with a double bar above
        /// it, or beside it on vertical strips.
        /// </summary>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            bool rightToLeft = item.RightToLeft == RightToLeft.Yes;
            SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics);
            // Background comes first so the arrow and bars are drawn over it.
            RenderOverflowBackground(e, rightToLeft);

            bool horizontal = toolStrip.Orientation == Orientation.Horizontal;

            // The arrow occupies a 10x5 box near the bottom corner. A 16x25 left-to-right button
            // gives (4,17,10,5), and the Offset below moves it to (5,18,10,5).
            Rectangle arrowRect = rightToLeft
                ? new Rectangle(0, item.Height - 8, 10, 5)
                : new Rectangle(item.Width - 12, item.Height - 8, 10, 5);
            ArrowDirection direction = horizontal ? ArrowDirection.Down : ArrowDirection.Right;
            // Only right-to-left horizontal strips move the arrow left; every other case moves it
            // one pixel right, and all cases one pixel down.
            int offsetX = (rightToLeft && horizontal) ? -1 : 1;
            arrowRect.Offset(offsetX, 1);

            Color arrowColor = toolStrip.Enabled ? ColorTable.Fore : SystemColors.ControlDark;

            using (Brush brush = new SolidBrush(arrowColor))
                SkinPainter.DrawArrow(graphics, arrowRect, direction, brush);

            using (Pen pen = new Pen(arrowColor))
            {
                if (horizontal)
                {
                    // Two 6-pixel lines just above the arrow; for arrowRect (5,18,10,5) they run
                    // from x 7 to 13 at y 16 and 17.
                    graphics.DrawLine(pen, arrowRect.Right - 8, arrowRect.Y - 2, arrowRect.Right - 2, arrowRect.Y - 2);
                    graphics.DrawLine(pen, arrowRect.Right - 8, arrowRect.Y - 1, arrowRect.Right - 2, arrowRect.Y - 1);
                }
                else
                {
                    // Two vertical strokes along the arrow's left edge, the second one pixel
                    // lower.
                    graphics.DrawLine(pen, arrowRect.X, arrowRect.Y, arrowRect.X, arrowRect.Bottom - 1);
                    graphics.DrawLine(pen, arrowRect.X, arrowRect.Y + 1, arrowRect.X, arrowRect.Bottom);
                }
            }
            sg.Dispose();
        }

        /// <summary>
        /// Paints the 12-pixel band behind an overflow button. The item must be a
        /// ToolStripOverflowButton, because the result of the as-cast is used without a null check.
        /// </summary>
        public void RenderOverflowBackground(ToolStripItemRenderEventArgs e, bool rightToLeft)
        {
            Color backColor = Color.Empty;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            ToolStrip toolStrip = e.ToolStrip;
            ToolStripOverflowButton item = e.Item as ToolStripOverflowButton;
            Rectangle overflowBoundsFill = new Rectangle(Point.Empty, item.Size);
            Rectangle bounds = overflowBoundsFill;
            // Overflow buttons on a MenuStrip skip the corner pixels drawn below.
            bool drawCurve = !(item.GetCurrentParent() is MenuStrip);
            bool horizontal = toolStrip.Orientation == Orientation.Horizontal;

            if (horizontal)
            {
                // Horizontal strips get a 12-pixel band at the right end starting one pixel past
                // Width-12: a 16-wide button gives X 5, Width 12. Right-to-left mirrors it within
                // the full bounds.
                overflowBoundsFill.X += overflowBoundsFill.Width - 12 + 1;
                overflowBoundsFill.Width = 12;
                if (rightToLeft)
                {
                    overflowBoundsFill = LayoutUtils.RTLTranslate(overflowBoundsFill, bounds);
                }
            }
            else
            {
                // Vertical strips get a 12-pixel band at the bottom the same way.
                overflowBoundsFill.Y = overflowBoundsFill.Height - 12 + 1;
                overflowBoundsFill.Height = 12;
            }

            // Pressed takes priority over Selected; an idle button uses the strip's Base color.
            if (item.Pressed)
            {
                backColor = ColorTable.ItemPressed;
            }
            else if (item.Selected)
            {
                backColor = ColorTable.ItemHover;
            }
            else
            {
                backColor = ColorTable.Base;
            }

            if (drawCurve)
            {
                using (Pen pen = new Pen(ColorTable.Base))
                {
                    // A two-pixel Base-colored line just outside the band's left edge, or right
                    // edge in right-to-left, two pixels above the band's height.
                    Point start = new Point(overflowBoundsFill.Left - 1, overflowBoundsFill.Height - 2);
                    Point end = new Point(overflowBoundsFill.Left, overflowBoundsFill.Height - 2);
                    if (rightToLeft)
                    {
                        start.X = overflowBoundsFill.Right + 1;
                        end.X = overflowBoundsFill.Right;
                    }
                    graphics.DrawLine(pen, start, end);
                }
            }

            LinearGradientMode mode = horizontal ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal;
            // The band uses the same 0.35 gradient as the strip background but with square corners
            // and no radius.
            SkinPainter.PaintGradientAtRatio(graphics, overflowBoundsFill, backColor, ColorTable.ItemBorder, ColorTable.Back, RoundStyle.None, 0, 0.35f, false, false, mode);

            // Menu-bar overflow buttons end here, without the corner pixels.
            if (!drawCurve)
                return;

            // Single Base-colored pixels at the band's outer corner.
            using (Brush brush = new SolidBrush(ColorTable.Base))
            {
                if (horizontal)
                {
                    Point top = new Point(overflowBoundsFill.X - 2, 0);
                    Point bottom = new Point(overflowBoundsFill.X - 1, 1);
                    if (rightToLeft)
                    {
                        top.X = overflowBoundsFill.Right + 1;
                        bottom.X = overflowBoundsFill.Right;
                    }
                    graphics.FillRectangle(brush, top.X, top.Y, 1, 1);
                    graphics.FillRectangle(brush, bottom.X, bottom.Y, 1, 1);
                }
                else
                {
                    graphics.FillRectangle(brush, overflowBoundsFill.Width - 3, overflowBoundsFill.Top - 1, 1, 1);
                    graphics.FillRectangle(brush, overflowBoundsFill.Width - 2, overflowBoundsFill.Top - 2, 1, 1);
                }
            }

            using (Brush brush = new SolidBrush(ColorTable.Base))
            {
                if (horizontal)
                {
                    // One more Base-colored pixel at the top just outside the band, or above its
                    // top-left corner on vertical strips.
                    Rectangle fillRect = new Rectangle(overflowBoundsFill.X - 1, 0, 1, 1);
                    if (rightToLeft)
                    {
                        fillRect.X = overflowBoundsFill.Right;
                    }
                    graphics.FillRectangle(brush, fillRect);
                }
                else
                {
                    graphics.FillRectangle(brush, overflowBoundsFill.X, overflowBoundsFill.Top - 1, 1, 1);
                }
            }
        }

        #endregion

        #region 调整工具栏
        /// <summary>
        /// Draws dotted grips only for visible grips; hidden grips paint nothing.
        /// </summary>
        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            if (e.GripStyle != ToolStripGripStyle.Visible)
            {
                return;
            }
            Rectangle bounds = e.GripBounds;
            bool isVertical = e.GripDisplayStyle == ToolStripGripDisplayStyle.Vertical;
            ToolStrip toolStrip = e.ToolStrip;
            Graphics graphics = e.Graphics;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Vertical grips span the affected width. On a MenuStrip, bounds taller than wide
            // switch to horizontal dot drawing; other strips get a one-pixel shift and widening.
            if (isVertical)
            {
                bounds.X = e.AffectedBounds.X;
                bounds.Width = e.AffectedBounds.Width;
                if (toolStrip is MenuStrip)
                {
                    if (e.AffectedBounds.Height > e.AffectedBounds.Width)
                    {
                        isVertical = false;
                        bounds.Y = e.AffectedBounds.Y;
                    }
                    else
                    {
                        // GripMargin is changed on the strip from inside painting, here and for
                        // other strip types below.
                        toolStrip.GripMargin = new Padding(0, 2, 0, 2);
                        bounds.Y = e.AffectedBounds.Y;
                        bounds.Height = e.AffectedBounds.Height;
                    }
                }
                else
                {
                    toolStrip.GripMargin = new Padding(2, 2, 4, 2);
                    bounds.X += 1;
                    bounds.Width += 1;
                }
            }
            else
            {
                bounds.Y = e.AffectedBounds.Y;
                bounds.Height = e.AffectedBounds.Height;
            }

            // Dots use Back inside and Base darkened by 30% outside; the false argument selects
            // the pixel-sized dots.
            DrawGripper(graphics, bounds, isVertical, false, ColorTable.Back, ControlPaint.Dark(ColorTable.Base, 0.3f));
        }

        /// <summary>
        /// Draws a row or column of dot pairs stepping 4 pixels from the far end toward the start
        /// of the bounds.
        /// </summary>
        private void DrawGripper(Graphics graphics, Rectangle bounds, bool vertical, bool largeDot, Color innerColor, Color outerColor)
        {
            bounds.Height -= 3;
            Point position = new Point(bounds.X, bounds.Y);
            Rectangle dotRect = new Rectangle(0, 0, 2, 2);

            using (SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics))
            {
                if (vertical)
                {
                    // Dot positions are counted from zero using the length, not from bounds.Y.
                    // With a length of 20 the dots land at Y 18, 14, 10, 6 and 2, the loop ending
                    // once Y is 4 or less.
                    int length = bounds.Height;
                    // Starting 8 pixels down makes the first loop test pass whenever bounds.Y is
                    // above -4.
                    position.Y += 8;
                    int offset = 0;
                    while (position.Y > 4)
                    {
                        position.Y = length - (2 + offset);
                        if (largeDot)
                        {
                            dotRect.Location = position;
                            DrawDot(graphics, dotRect, outerColor, innerColor);
                        }
                        else
                        {
                            // Each small dot is an inner pixel with outer pixels to its right and
                            // below, repeated 3 pixels to the right.
                            int inner = ColorTranslator.ToWin32(innerColor);
                            int outer = ColorTranslator.ToWin32(outerColor);
                            // The HDC is taken and released for each dot; it must be released
                            // before the Graphics is used again.
                            IntPtr hdc = graphics.GetHdc();
                            SetPixel(hdc, position.X, position.Y, inner);
                            SetPixel(hdc, position.X + 1, position.Y, outer);
                            SetPixel(hdc, position.X, position.Y + 1, outer);
                            SetPixel(hdc, position.X + 3, position.Y, inner);
                            SetPixel(hdc, position.X + 4, position.Y, outer);
                            SetPixel(hdc, position.X + 3, position.Y + 1, outer);
                            graphics.ReleaseHdc(hdc);
                        }
                        offset += 4;
                    }
                }
                else
                {
                    // The horizontal run is inset 2 pixels at each end. A 20-wide bounds gives
                    // length 16 and dots at X 13, 9, 5, 1 and -3, the loop ending once X is 0 or
                    // less.
                    bounds.Inflate(-2, 0);
                    int length = bounds.Width;
                    position.X += 2;
                    int offset = 1;
                    while (position.X > 0)
                    {
                        position.X = length - (2 + offset);
                        if (largeDot)
                        {
                            dotRect.Location = position;
                            DrawDot(graphics, dotRect, outerColor, innerColor);
                        }
                        else
                        {
                            int inner = ColorTranslator.ToWin32(innerColor);
                            int outer = ColorTranslator.ToWin32(outerColor);
                            IntPtr hdc = graphics.GetHdc();
                            SetPixel(hdc, position.X, position.Y, inner);
                            SetPixel(hdc, position.X + 1, position.Y, outer);
                            SetPixel(hdc, position.X, position.Y + 1, outer);
                            SetPixel(hdc, position.X + 3, position.Y, inner);
                            SetPixel(hdc, position.X + 4, position.Y, outer);
                            SetPixel(hdc, position.X + 3, position.Y + 1, outer);
                            graphics.ReleaseHdc(hdc);
                        }
                        offset += 4;
                    }
                }
            }
        }

        /// <summary>
        /// Outlines the ellipse and then fills it; the fill comes second and covers the inner half
        /// of the outline.
        /// </summary>
        private void DrawDot(Graphics graphics, Rectangle bounds, Color borderColor, Color fillColor)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddEllipse(bounds);
                path.CloseFigure();
                using (Pen pen = new Pen(borderColor))
                {
                    graphics.DrawPath(pen, path);
                }
                using (Brush brush = new SolidBrush(fillColor))
                {
                    graphics.FillPath(brush, path);
                }
            }
        }
        #endregion

        #region 绘制状态栏上面的小拖动文字
        /// <summary>
        /// Uses the same color pair as the grip, Back as the light color and Base darkened by 30%
        /// as the dark one.
        /// </summary>
        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            DrawSizeGrip(e.Graphics, e.AffectedBounds, ColorTable.Back, ControlPaint.Dark(ColorTable.Base, 0.3f));
        }

        /// <summary>
        /// Draws ten diagonal lines toward the bottom-right corner, alternating dark (even offsets)
        /// and light (odd), each shorter than the last.
        /// </summary>
        private void DrawSizeGrip(Graphics graphics, Rectangle bounds, Color lightColor, Color darkColor)
        {
            using (SmoothingModeGraphics sg = new SmoothingModeGraphics(graphics))
            using (Pen lightPen = new Pen(lightColor))
            using (Pen darkPen = new Pen(darkColor))
            {
                // Coordinates come from Width and Height only, relative to the origin. For a 16x16
                // area, offset 14 runs (2,10) to (12,0) and offset 5 runs (11,10) to (12,9).
                for (int offset = 14; offset >= 5; offset--)
                {
                    Pen pen = offset % 2 == 0 ? darkPen : lightPen;
                    graphics.DrawLine(pen,
                        new Point(bounds.Width - offset, bounds.Height - 6),
                        new Point(bounds.Width - 4, bounds.Height - offset - 2));
                }
            }
        }
        #endregion
    }
}

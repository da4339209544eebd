/*
 * A caption panel that serves as one item of a push panel, painting its own caption as a rounded
 * gradient bar with text and an optional expand/collapse glyph. Several inherited layout and
 * appearance properties are hidden from the designer and from IntelliSense, leaving them to the
 * owning panel. Expand and Collapse forward to the owning SkinPushPanel, and IsExpanded, which
 * only internal code can set, chooses which glyph is drawn. The caption reads ImageStyle from the
 * owner, so the owner must be assigned before the caption paints.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    [ToolboxItem(false), Designer(typeof(Designers.PushPanelItemDesigner)), DefaultProperty("Text"), DefaultEvent("CaptionClick"), DesignTimeVisible(false)]
    public partial class PushPanelItem : SkinCaptionPanel
    {
        /// <summary>
        /// Owning panel, assigned through the internal SkinPushPanel property; while it is null,
        /// Expand and Collapse do nothing.
        /// </summary>
        private SkinPushPanel _panel;

        /// <summary>
        /// Expanded state, read by DrawText to choose between the expand and collapse glyph.
        /// </summary>
        private bool _expand;
        [Browsable(false)]
        public bool IsExpanded
        {
            get => _expand;
            internal set => _expand = value;
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Image Image
        {
            get => base.Image;
            set => base.Image = value;
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override int CaptionHeight
        {
            get => base.CaptionHeight;
            set => base.CaptionHeight = value;
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override CaptionStyle CaptionStyle
        {
            get => base.CaptionStyle;
            set => base.CaptionStyle = value;
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool ShowBorder
        {
            get => base.ShowBorder;
            set => base.ShowBorder = value;
        }
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ContentAlignment TextAlign
        {
            get => base.TextAlign;
            set => base.TextAlign = value;
        }

        /// <summary>
        /// Hidden and not serialized, so the designer writes no position for the item into form
        /// code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public new Point Location { get => base.Location; set => base.Location = value; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Size Size { get => base.Size; set => base.Size = value; }

        protected override ControlState CaptionState
        {
            get => base.CaptionState; 
            set
            {
                // Repaints only on an actual state change, so mouse moves that keep the same state
                // cause no redraw.
                if (base.CaptionState != value)
                {
                    base.CaptionState = value; 
                    // Only the caption area is invalidated, not the whole item body.
                    this.Invalidate(CaptionRect);
                }
            }
        }
        internal SkinPushPanel SkinPushPanel { get=>_panel; set=>_panel=value; } 
        /// <summary>
        /// Both methods defer to the owner, which decides how items change state.
        /// </summary>
        public void Expand() { if (SkinPushPanel != null)  SkinPushPanel.ExpandItem(this); }
        public void Collapse() { if (SkinPushPanel != null)  SkinPushPanel.Collapse(this); }

        protected override void OnCaptionMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left click focuses the item before the base class handles the caption click.
                this.Focus();
            }
            base.OnCaptionMouseClick(e);
        }

        protected override void OnPaintCaption(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle bounds = CaptionRect;

            Color drawColor;
            LinearGradientMode mode = LinearGradientMode.Vertical;
            RoundStyle style = RoundStyle.All;
            // Pressed and Hover get their own colours; every other state uses the normal caption
            // colour.
            switch (CaptionState)
            {
                case ControlState.Pressed:
                    drawColor = ColorTable.CaptionBackPressed;
                    break;
                case ControlState.Hover:
                    drawColor = ColorTable.CaptionBackHover;
                    break;
                default:
                    drawColor = ColorTable.CaptionBackNormal;
                    break;
            }
            using (SmoothingModeGraphics smoothing = new SmoothingModeGraphics(g))
            {
                // Fills the caption with a vertical gradient, with all corners rounded by Radius.
                SkinRendering.SkinRenderer.DrawGradientPanel(g, bounds, drawColor, ColorTable.Border, Color.White, style, Radius, true, true, mode);
            }
            DrawText(g, bounds);
            // The border is drawn last, over the whole client area, so it sits on top of the
            // caption fill.
            DrawBorder(g, ClientRectangle);
        }
        private void DrawText(Graphics g, Rectangle bounds)
        {
            Rectangle imageBounds = Rectangle.Empty;
            Rectangle textRect = Rectangle.Empty;
            int left = BorderWidth;
            // The glyph is a square 6 pixels shorter than the caption, leaving 3 pixels above and
            // below; a 26-pixel caption gives a 20-pixel glyph at bounds.Y + 3.
            int glyphSize = CaptionHeight - 6;
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;

            bool rightToLeft = this.RightToLeft == RightToLeft.Yes;
            bool hasImage = SkinPushPanel.ImageStyle == CaptionImageStyle.Draw || SkinPushPanel.ImageStyle == CaptionImageStyle.Image;
            if (rightToLeft)
            {
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
            if (hasImage)
            {
                imageBounds = new Rectangle(left, bounds.Y + 3, glyphSize, glyphSize);
            }
            else
            {
                // With no glyph, the empty rectangle has zero width, so Right + 3 equals left and
                // the text starts at the border width.
                imageBounds.X = left - 3;
            }
            // Example: BorderWidth 1, caption height 26, bounds width 200 gives a glyph at X 1
            // with Right 21, and text at X 24 with width 200 - 24 - 1 = 175.
            textRect = new Rectangle(imageBounds.Right + 3, bounds.Y, bounds.Width - (imageBounds.Right + 3) - left, bounds.Height);
            if (rightToLeft)
            {
                // Mirrors both rectangles about the caption; with bounds from 0 to 200 the glyph
                // moves to X 179 and the text to X 1.
                imageBounds.X = bounds.Right - imageBounds.Right;
                textRect.X = bounds.Right - textRect.Right;
            }

            // Text is always centred vertically; only the horizontal part of TextAlign is used.
            format.LineAlignment = StringAlignment.Center;
            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            if (!string.IsNullOrEmpty(Text))
            {
                using (Brush textBrush = new SolidBrush(ColorTable.CaptionFore))
                {
                    g.DrawString(Text, CaptionFont, textBrush, textRect, format);
                }
            }
            format.Dispose();

            if (!hasImage)
            {
                return;
            }

            if (SkinPushPanel.ImageStyle == CaptionImageStyle.Image)
            {
                // Picks ExpandImage when expanded and CollapseImage otherwise; a null image leaves
                // the glyph area blank.
                Image image = this.IsExpanded ? SkinPushPanel.ExpandImage : SkinPushPanel.CollapseImage;
                if (image != null)
                {
                    // The whole source image is scaled into the glyph square.
                    g.DrawImage(image, imageBounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                }
            }
            else
            {
                // The arrow points up while expanded and down while collapsed.
                ArrowDirection dir = this.IsExpanded ? ArrowDirection.Up : ArrowDirection.Down;
                using (SmoothingModeGraphics smoothing = new SmoothingModeGraphics(g))
                using (Brush arrowBrush = new SolidBrush(ColorTable.CaptionFore))
                {
                    SkinRendering.SkinRenderer.DrawArrow(g, imageBounds, dir, arrowBrush);
                }
            }
        }

    }
}

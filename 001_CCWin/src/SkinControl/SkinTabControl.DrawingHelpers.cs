/*
 * Painting helpers for the skinned tab control: text-format flags for a tab caption, a three-slice
 * stretched image draw, small arrow triangles, and gradient fills for arrow buttons and tab
 * shapes. DrawArrowButton paints its background through DrawGradientBackground and then draws the
 * arrow on top with DrawArrow. DrawTabBackground uses the same four-stop gradient recipe but fills
 * a path from CreateTabPath instead of a rectangle, then adds inner and outer outlines. Every
 * brush and pen created here is disposed in a finally block or a using block before the method
 * returns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
	public partial class SkinTabControl : TabControl
	{
        /// <summary>
        /// Builds caption flags from the requested alignment and direction, but drops all of them
        /// for TextFormatFlags.Default when the page has an image and images sit to the left or
        /// right of the text.
        /// </summary>
        public TextFormatFlags GetTextFormatFlags(ContentAlignment alignment, bool rightToleft, TabPage page)
        {
            // TopLeft has no case below, so it keeps only these base flags, which already mean
            // top-left.
            TextFormatFlags result = TextFormatFlags.SingleLine | TextFormatFlags.WordBreak;
            if (rightToleft)
            {
                // Right is added before the alignment switch, so right-to-left text is
                // right-aligned even when alignment asks for left.
                result |= TextFormatFlags.Right | TextFormatFlags.RightToLeft;
            }
            switch (alignment)
            {
                case ContentAlignment.TopCenter:
                    result |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                    result |= TextFormatFlags.Right;
                    break;
                case ContentAlignment.MiddleLeft:
                    result |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleCenter:
                    result |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleRight:
                    result |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                    result |= TextFormatFlags.Bottom;
                    break;
                case ContentAlignment.BottomCenter:
                    result |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.BottomRight:
                    result |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }

            Image image = null;
            if (GetImageList(this) != null)
            {
                // A non-negative image index wins over an image key; the key is looked up only
                // when the index is -1.
                if (GetTabImageIndex(page) != -1)
                {
                    image = (Image)GetImageAt(GetImages(GetImageList(this)), GetTabImageIndex(page));
                }
                else if (GetTabImageKey(page) != null)
                {
                    image = (Image)GetImageByKey(GetImages(GetImageList(this)), GetTabImageKey(page));
                }
            }

            // With a side image, the default flags replace everything set above, including the
            // right-to-left flags.
            if ((PageImagePosition == ePageImagePosition.Left || PageImagePosition == ePageImagePosition.Right) && image != null)
            {
                result = TextFormatFlags.Default;
            }
            // The image is only checked for presence here, so it is disposed before the flags are
            // returned.
            if (image != null)
            {
                DisposeObject(image);
            }
            return result;
        }

        /// <summary>
        /// Draws the image as three slices so its 5-pixel side edges keep their size and only the
        /// middle is stretched; for a 30-pixel-wide image and a 100-pixel destination, source
        /// columns 5–24 fill destination width 90.
        /// </summary>
        private void DrawStretchedImage(Graphics g, Image img, Rectangle destRect)
        {
            DrawImageSection(g, img, new Rectangle(destRect.X, destRect.Y, 5, destRect.Height), 0, 0, 5, GetImageHeight(img), GraphicsUnit.Pixel);
            // The middle slice assumes the image is at least 10 pixels wide and the destination at
            // least 10 pixels wide, or the widths computed here go negative.
            DrawImageSection(g, img, new Rectangle(destRect.X + 5, destRect.Y, destRect.Width - 10, destRect.Height), 5, 0, GetImageWidth(img) - 10, GetImageHeight(img), GraphicsUnit.Pixel);
            DrawImageSection(g, img, new Rectangle(destRect.X + destRect.Width - 5, destRect.Y, 5, destRect.Height), GetImageWidth(img) - 5, 0, 5, GetImageHeight(img), GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Fills a small triangle centred in r; for r = (0,0,20,10) the centre is (10,5), and Left
        /// gives points (11,1), (11,9) and tip (8,5).
        /// </summary>
        internal void DrawArrow(Graphics g, Rectangle r, ArrowDirection dir, Brush fill)
        {
            Point point = new Point(r.Left + r.Width / 2, r.Top + r.Height / 2);
            Point[] array = null;
            switch (dir)
            {
                case ArrowDirection.Left:
                    array = new Point[3];
                    array[0] = new Point(point.X + 1, point.Y - 4);
                    array[1] = new Point(point.X + 1, point.Y + 4);
                    array[2] = new Point(point.X - 2, point.Y);
                    break;
                case ArrowDirection.Up:
                    array = new Point[3];
                    array[0] = new Point(point.X - 3, point.Y + 1);
                    array[1] = new Point(point.X + 3, point.Y + 1);
                    array[2] = new Point(point.X, point.Y - 1);
                    break;
                case ArrowDirection.Right:
                    array = new Point[3];
                    array[0] = new Point(point.X - 1, point.Y - 4);
                    array[1] = new Point(point.X - 1, point.Y + 4);
                    array[2] = new Point(point.X + 2, point.Y);
                    break;
                // Down and any other direction value share this branch: a flat base one pixel
                // above the centre with the tip one pixel below.
                default:
                    array = new Point[3];
                    array[0] = new Point(point.X - 3, point.Y - 1);
                    array[1] = new Point(point.X + 3, point.Y - 1);
                    array[2] = new Point(point.X, point.Y + 1);
                    break;
            }
            FillPolygonPoints(g, fill, array);
        }

        /// <summary>
        /// The gradient is always drawn with the split at 45% and with the dark outline on, so the
        /// arrow sits on a bordered, two-tone face.
        /// </summary>
        internal void DrawArrowButton(Graphics g, Rectangle r, Color light, Color dark, Color fill, ArrowDirection dir)
        {
            DrawGradientBackground(g, r, light, dark, 0.45f, true, LinearGradientMode.Vertical);
            SolidBrush fillBrush = new SolidBrush(fill);
            try
            {
                DrawArrow(g, r, dir, fillBrush);
            }
            finally
            {
                if (fillBrush != null)
                {
                    DisposeObject(fillBrush);
                }
            }
        }

        /// <summary>
        /// The brush is made with two transparent colors only to set its rectangle and direction;
        /// the ColorBlend set below replaces those colors before the fill.
        /// </summary>
        internal void DrawGradientBackground(Graphics g, Rectangle r, Color light, Color dark, float percent, bool gradient, LinearGradientMode gradientMode)
        {
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush(r, TransparentColor(), TransparentColor(), gradientMode);
            try
            {
                Color[] blendColors = new Color[4];
                blendColors[0] = OffsetColor(light, 0, 35, 24, 9);
                blendColors[1] = OffsetColor(light, 0, 13, 8, 3);
                blendColors[2] = light;
                blendColors[3] = OffsetColor(light, 0, 68, 69, 54);
                ColorBlend colorBlend = new ColorBlend();
                // Two stops only 0.05 apart give a sharp step from the upper blend to the lower
                // one at percent; positions stay within 0..1 only while percent is at most 0.95.
                SetColorBlendPositions(colorBlend, new float[]
                {
                    0f,
                    percent,
                    percent + 0.05f,
                    1f
                });
                SetColorBlendColors(colorBlend, blendColors);
                SetInterpolationColors(linearGradientBrush, colorBlend);
                FillRectangleWithBrush(g, linearGradientBrush, r);
            }
            finally
            {
                if (linearGradientBrush != null)
                {
                    DisposeObject(linearGradientBrush);
                }
            }

            // Only fairly opaque base colors get the white gloss; it covers the leading percent of
            // the rectangle, e.g. height 20 at 0.45 gives a 9-pixel band.
            if (light.A > 80)
            {
                Rectangle r2 = r;
                if (gradientMode == LinearGradientMode.Vertical)
                {
                    r2.Height = (int)(r2.Height * percent);
                }
                else
                {
                    // Horizontal and diagonal modes all take this branch, so the gloss then spans
                    // a share of the width instead of the height.
                    r2.Width = (int)(r.Width * percent);
                }
                SolidBrush solidBrush = new SolidBrush(CreateColorFromArgb(80, 255, 255, 255));
                try
                {
                    FillRectangleWithBrush(g, solidBrush, r2);
                }
                finally
                {
                    if (solidBrush != null)
                    {
                        DisposeObject(solidBrush);
                    }
                }
            }

            // This flag only controls whether the dark outline is drawn; the gradient fill above
            // happens either way.
            if (gradient)
            {
                Pen p = new Pen(dark);
                try
                {
                    DrawRectangleOutline(g, p, r);
                }
                finally
                {
                    if (p != null)
                    {
                        DisposeObject(p);
                    }
                }
            }
        }

        /// <summary>
        /// Layers are painted in order: gradient fill of the tab path, white gloss band, white
        /// inner outline, then dark outer outline, so later layers draw over earlier ones.
        /// </summary>
        internal void DrawTabBackground(Graphics g, Rectangle r, Color light, Color dark, float percent, LinearGradientMode gradientMode)
        {
            using (GraphicsPath graphicsPath = CreateTabPath(r))
            {
                using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(r, TransparentColor(), TransparentColor(), gradientMode))
                {
                    Color[] blendColors = new Color[4];
                    blendColors[0] = OffsetColor(light, 0, 35, 24, 9);
                    blendColors[1] = OffsetColor(light, 0, 13, 8, 3);
                    blendColors[2] = light;
                    blendColors[3] = OffsetColor(light, 0, 68, 69, 54);
                    ColorBlend colorBlend = new ColorBlend();
                    SetColorBlendPositions(colorBlend, new float[]
                    {
                        0f,
                        percent,
                        percent + 0.05f,
                        1f
                    });
                    SetColorBlendColors(colorBlend, blendColors);
                    SetInterpolationColors(linearGradientBrush, colorBlend);
                    FillGraphicsPath(g, linearGradientBrush, graphicsPath);
                }
                // The gloss band is a plain rectangle over r, not clipped to the tab path.
                if (light.A > 80)
                {
                    Rectangle r2 = r;
                    if (gradientMode == LinearGradientMode.Vertical)
                    {
                        r2.Height = (int)(r2.Height * percent);
                    }
                    else
                    {
                        r2.Width = (int)(r.Width * percent);
                    }
                    using (SolidBrush solidBrush = new SolidBrush(CreateColorFromArgb(80, 255, 255, 255)))
                    {
                        FillRectangleWithBrush(g, solidBrush, r2);
                    }
                }
                // Rectangle is a struct, so shrinking r by one pixel on each side changes only
                // this local copy, which is used to build the inner outline path.
                r.Inflate(-1, -1);
                using (GraphicsPath path = CreateTabPath(r))
                {
                    using (Pen p = new Pen(ColorFromRgb(255, 255, 255)))
                    {
                        // In multiline mode the whole path is stroked; otherwise lines are drawn
                        // through the path's points instead of stroking the path object.
                        if (GetMultiline(this))
                        {
                            DrawGraphicsPath(g, p, path);
                        }
                        else
                        {
                            DrawLinePointsF(g, p, GetPathPoints(path));
                        }
                    }
                }
                // The dark outer outline uses the original, unshrunk path and is drawn last so it
                // stays on top of the white inner line.
                using (Pen pen = new Pen(dark))
                {
                    if (GetMultiline(this))
                    {
                        DrawGraphicsPath(g, pen, graphicsPath);
                    }
                    else
                    {
                        DrawLinePointsF(g, pen, GetPathPoints(graphicsPath));
                    }
                }
            }
        }
    }
}

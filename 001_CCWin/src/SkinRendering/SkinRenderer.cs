/*
 * Paints skinned control surfaces with GDI+: gradient panels with a light highlight band, an
 * optional glass sheen and a double border, plus small arrow glyphs, images drawn at reduced
 * opacity and dotted pixel grids. RenderBackground, DrawGradientPanelCore, DrawGradientPanel and
 * DrawGlassGradient only forward, in that order, to PaintGlassGradient. Along the way
 * RenderBackground fixes the corner width at 8 and DrawGradientPanel fixes the split position at
 * 0.45. Graphics objects mostly travel as object and are cast back in one-line helpers, so a
 * caller passing the wrong type gets an InvalidCastException there. Pens, brushes, paths and
 * attribute sets built here are disposed in the method that creates them, and the class keeps no
 * state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.SkinControl;
using CCWin.SkinClass;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
using System.ComponentModel.Design;
namespace SkinRendering
{
    /// <summary>
    /// Stateless set of static drawing routines; the one-line helpers near the end exist so the
    /// larger routines can pass GDI+ objects around as object.
    /// </summary>
    internal class SkinRenderer
    {
        /// <summary>
        /// Native GDI SetPixel, used only by FillRectanglePixels on a device context taken from a
        /// Graphics; the color argument is a Win32 COLORREF, not an ARGB value.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "SetPixel")]
        private static extern uint SetPixel(IntPtr hdc, int x, int y, int color);

        /// <summary>
        /// Entry point for a default rounded background: fixes the corner width at 8, then goes
        /// through DrawGradientPanelCore and DrawGradientPanel, which adds the 0.45 split, to reach
        /// PaintGlassGradient.
        /// </summary>
        internal static void RenderBackground(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGradientPanelCore(g, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Fixes the split between the lighter upper band and the base color at 0.45 of the
        /// gradient length, so a 30-pixel-tall vertical panel changes color near 13.5 pixels down.
        /// </summary>
        internal static void DrawGradientPanel(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGlassGradient(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Fills rect with a four-stop gradient, then optionally overlays a semi-transparent white
        /// highlight, a glass sheen and an outer plus inner border, in that order. Borders come
        /// last so they sit on top of the fills. basePosition is the fraction of the gradient
        /// length where the lighter band ends.
        /// </summary>
        internal static void PaintGlassGradient(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            // A one-pixel pen outline covers Width+1 by Height+1 pixels, so shrinking by one keeps
            // the border inside the caller's bounds.
            if (drawBorder)
            {
                rect.Width -= 1;
                rect.Height -= 1;
            }
            // After the shrink, a 1-pixel rect becomes 0 wide and nothing is drawn; this also
            // keeps the gradient brush from being built on an empty rectangle.
            if (rect.Width == 0 || rect.Height == 0)
            {
                return;
            }
            // Both end colors are placeholders; InterpolationColors set below replaces them with
            // the four-stop blend.
            LinearGradientBrush brush = new LinearGradientBrush(
                rect,
                TransparentColor(),
                TransparentColor(),
                mode);
            try
            {
                // The stops lighten baseColor by adding to each channel and clamping at 255. With
                // R=200, the first and last stops get 235 and the second gets 213, while the third
                // is baseColor itself, so the panel is light at both ends and darkest just past
                // basePosition.
                Color[] colors = new Color[4]
                {
                    ShadeColor(baseColor, 0, 35, 24, 9),
                    ShadeColor(baseColor, 0, 13, 8, 3),
                    baseColor,
                    ShadeColor(baseColor, 0, 35, 24, 9)
                };
                ColorBlend blend = new ColorBlend();
                // With basePosition 0.45 this gives 0, 0.45, 0.5, 1; the positions must stay
                // ascending, so basePosition has to lie between 0 and 0.95.
                float[] positions = new float[4] { 0f, basePosition, basePosition + 0.05f, 1f };
                SetBlendPositions(blend, positions);
                SetBlendColors(blend, colors);
                SetInterpolationColors(brush, blend);
                // Rounded styles fill, highlight and outline through paths from CreateRoundPath;
                // RoundStyle.None takes the plain-rectangle branch below, which uses a different
                // glass alpha.
                if (style != RoundStyle.None)
                {
                    GraphicsPath path = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                    try
                    {
                        FillGraphicsPath(g, brush, path);
                    }
                    finally
                    {
                        if (path != null)
                        {
                            DisposeObject(path);
                        }
                    }
                    // The white highlight is skipped for mostly transparent base colors with alpha
                    // of 80 or less.
                    if (baseColor.A > 80)
                    {
                        Rectangle alphaRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            // Truncates to whole pixels: height 30 and basePosition 0.45 give
                            // 13.5, stored as 13.
                            alphaRect.Height = (int)(alphaRect.Height * basePosition);
                        }
                        else
                        {
                            alphaRect.Width = (int)(rect.Width * basePosition);
                        }
                        // The highlight is always rounded on the top side only, whatever style the
                        // panel uses.
                        GraphicsPath alphaPath = (GraphicsPath)CreateRoundPath(alphaRect, roundWidth, RoundStyle.Top, false);
                        try
                        {
                            SolidBrush alphaBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
                            try
                            {
                                FillGraphicsPath(g, alphaBrush, alphaPath);
                            }
                            finally
                            {
                                if (alphaBrush != null)
                                {
                                    DisposeObject(alphaBrush);
                                }
                            }
                        }
                        finally
                        {
                            if (alphaPath != null)
                            {
                                DisposeObject(alphaPath);
                            }
                        }
                    }
                    // The glass rectangle starts at the split and is twice as long as the
                    // remainder, so it runs past the panel's far edge.
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            // Example: Y=0, Height=30, basePosition 0.45 give a glass Y of 13.5
                            // and a glass height of (30 - 13.5) * 2 = 33.
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        // Centre alpha 170 and surround alpha 0 for rounded panels; the square
                        // branch uses 200.
                        DrawGlassEffect(g, glassRect, 170, 0);
                    }
                    // The outer outline uses borderColor on the already shrunk rect. The rect is
                    // then inflated by -1 so the inner outline in innerBorderColor lies one pixel
                    // inside it.
                    if (drawBorder)
                    {
                        GraphicsPath borderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            Pen borderPen = new Pen(borderColor);
                            try
                            {
                                DrawGraphicsPath(g, borderPen, borderPath);
                            }
                            finally
                            {
                                if (borderPen != null)
                                {
                                    DisposeObject(borderPen);
                                }
                            }
                        }
                        finally
                        {
                            if (borderPath != null)
                            {
                                DisposeObject(borderPath);
                            }
                        }
                        // rect is a local copy, so this shrink affects only the inner outline.
                        rect.Inflate(-1, -1);
                        GraphicsPath innerPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false);
                        try
                        {
                            Pen innerPen = new Pen(innerBorderColor);
                            try
                            {
                                DrawGraphicsPath(g, innerPen, innerPath);
                            }
                            finally
                            {
                                if (innerPen != null)
                                {
                                    DisposeObject(innerPen);
                                }
                            }
                        }
                        finally
                        {
                            if (innerPath != null)
                            {
                                DisposeObject(innerPath);
                            }
                        }
                    }
                }
                else
                {
                    // Square branch: repeats the rounded steps with plain rectangle fills and
                    // outlines instead of paths.
                    FillRectangleWith(g, brush, rect);
                    // Same rule as the rounded branch: the highlight is drawn only when the base
                    // alpha exceeds 80.
                    if (baseColor.A > 80)
                    {
                        Rectangle alphaRect = rect;
                        if (mode == LinearGradientMode.Vertical)
                        {
                            alphaRect.Height = (int)(alphaRect.Height * basePosition);
                        }
                        else
                        {
                            alphaRect.Width = (int)(rect.Width * basePosition);
                        }
                        // White at alpha 128, so the band lightens the gradient under it without
                        // hiding it.
                        SolidBrush alphaBrush = new SolidBrush(MakeColor(128, 255, 255, 255));
                        try
                        {
                            FillRectangleWith(g, alphaBrush, alphaRect);
                        }
                        finally
                        {
                            if (alphaBrush != null)
                            {
                                DisposeObject(alphaBrush);
                            }
                        }
                    }
                    // Same geometry as the rounded branch: the glass starts at the split and
                    // extends to twice the remaining length.
                    if (drawGlass)
                    {
                        RectangleF glassRect = ToRectangleF(rect);
                        if (mode == LinearGradientMode.Vertical)
                        {
                            glassRect.Y = rect.Y + rect.Height * basePosition;
                            glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
                        }
                        else
                        {
                            glassRect.X = rect.X + rect.Width * basePosition;
                            glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
                        }
                        // A stronger centre alpha than the rounded branch's 170.
                        DrawGlassEffect(g, glassRect, 200, 0);
                    }
                    // Outer and inner rectangles again sit one pixel apart, drawn with borderColor
                    // first and then innerBorderColor.
                    if (drawBorder)
                    {
                        Pen borderPen = new Pen(borderColor);
                        try
                        {
                            DrawRectangleOutline(g, borderPen, rect);
                        }
                        finally
                        {
                            if (borderPen != null)
                            {
                                DisposeObject(borderPen);
                            }
                        }
                        // Shrinks the local rect by one pixel on every side for the inner outline.
                        rect.Inflate(-1, -1);
                        Pen innerPen = new Pen(innerBorderColor);
                        try
                        {
                            DrawRectangleOutline(g, innerPen, rect);
                        }
                        finally
                        {
                            if (innerPen != null)
                            {
                                DisposeObject(innerPen);
                            }
                        }
                    }
                }
            }
            finally
            {
                // The gradient brush is disposed here, after every branch has used it.
                if (brush != null)
                {
                    DisposeObject(brush);
                }
            }
        }

        /// <summary>
        /// Fills a small triangle centred in rect. Each direction uses an 8-pixel base and a tip 3
        /// pixels from it, so the glyph size does not depend on rect.
        /// </summary>
        internal static void DrawArrow(object g, Rectangle rect, ArrowDirection direction, object brush)
        {
            // Integer division: rect (0,0,10,10) gives centre (5,5), and ArrowDirection.Left then
            // gives points (6,1), (6,9) and (3,5).
            Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            Point[] points = null;
            switch (direction)
            {
                case ArrowDirection.Left:
                    points = new Point[3];
                    points[0] = new Point(center.X + 1, center.Y - 4);
                    points[1] = new Point(center.X + 1, center.Y + 4);
                    points[2] = new Point(center.X - 2, center.Y);
                    break;
                case ArrowDirection.Up:
                    points = new Point[3];
                    points[0] = new Point(center.X - 4, center.Y + 1);
                    points[1] = new Point(center.X + 4, center.Y + 1);
                    points[2] = new Point(center.X, center.Y - 2);
                    break;
                case ArrowDirection.Right:
                    points = new Point[3];
                    points[0] = new Point(center.X - 2, center.Y - 4);
                    points[1] = new Point(center.X - 2, center.Y + 4);
                    points[2] = new Point(center.X + 1, center.Y);
                    break;
                // Down, and any direction value not matched above, draws a downward-pointing
                // triangle.
                default:
                    points = new Point[3];
                    points[0] = new Point(center.X - 4, center.Y - 1);
                    points[1] = new Point(center.X + 4, center.Y - 1);
                    points[2] = new Point(center.X, center.Y + 2);
                    break;
            }
            FillArrowPolygon(g, brush, points);
        }

        /// <summary>
        /// Draws the whole image scaled into rect with its alpha multiplied by opacity, so 0.5
        /// turns fully opaque pixels half transparent.
        /// </summary>
        internal static void DrawImageWithOpacity(object g, object image, Rectangle rect, float opacity)
        {
            ImageAttributes attributes = new ImageAttributes();
            try
            {
                ColorMap colorMap = new ColorMap();
                // Opaque pure green (A=255, R=0, G=255, B=0) is remapped to fully transparent
                // black for bitmap drawing.
                SetOldColor(colorMap, MakeColor(255, 0, 255, 0));
                SetNewColor(colorMap, MakeColor(0, 0, 0, 0));
                ColorMap[] remapTable = new ColorMap[1];
                remapTable[0] = colorMap;
                ApplyRemapTable(attributes, remapTable, ColorAdjustType.Bitmap);
                float[][] matrixItems = new float[5][];
                matrixItems[0] = new float[5] { 1f, 0f, 0f, 0f, 0f };
                matrixItems[1] = new float[5] { 0f, 1f, 0f, 0f, 0f };
                matrixItems[2] = new float[5] { 0f, 0f, 1f, 0f, 0f };
                // Only the alpha diagonal differs from the identity matrix, so red, green and blue
                // pass through unchanged.
                matrixItems[3] = new float[5] { 0f, 0f, 0f, opacity, 0f };
                matrixItems[4] = new float[5] { 0f, 0f, 0f, 0f, 1f };
                ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
                ApplyColorMatrix(attributes, colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                // The source rectangle is the full image in pixels, so the whole image is
                // stretched or shrunk into rect.
                DrawImageSection(g, image, rect, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel, attributes);
            }
            finally
            {
                if (attributes != null)
                {
                    DisposeObject(attributes);
                }
            }
        }

        /// <summary>
        /// Sets single pixels on a grid stepping by spacing across rect. Both Right and Bottom are
        /// included, so X=0, Width=10 and spacing 2 give columns 0, 2, 4, 6, 8 and 10.
        /// </summary>
        internal static void FillRectanglePixels(object g, Rectangle rect, Size spacing, Color color)
        {
            // A COLORREF carries no alpha, so color's alpha channel has no effect on the pixels
            // set.
            int win32Color = ToWin32Color(color);
            // While the device context is held, the Graphics must not be drawn on; it is released
            // only after the loops finish.
            IntPtr hdc = GetGraphicsHdc(g);
            // Each step adds spacing.Width, and the inner loop adds spacing.Height.
            for (int x = rect.X; x <= rect.Right; x += spacing.Width)
            {
                for (int y = rect.Y; y <= rect.Bottom; y += spacing.Height)
                {
                    SetPixel(hdc, x, y, win32Color);
                }
            }
            // Returns the device context so the Graphics can be used again.
            ReleaseGraphicsHdc(g, hdc);
        }

        /// <summary>
        /// Adds the signed offsets to each ARGB channel and clamps every result to 0 to 255. With
        /// R=240 and red=35 the sum 275 clamps to 255, and with R=10 and red=-20 the sum clamps to
        /// 0.
        /// </summary>
        internal static Color AdjustColorBrightness(Color color, int alpha, int red, int green, int blue)
        {
            int baseAlpha = color.A;
            int baseRed = color.R;
            int baseGreen = color.G;
            int baseBlue = color.B;
            // Sums above 255 are capped here; MaxComponent in the other branch raises negative
            // sums to 0.
            if (alpha + baseAlpha > 255)
            {
                alpha = 255;
            }
            else
            {
                alpha = MaxComponent(0, alpha + baseAlpha);
            }
            if (red + baseRed > 255)
            {
                red = 255;
            }
            else
            {
                red = MaxComponent(0, red + baseRed);
            }
            if (green + baseGreen > 255)
            {
                green = 255;
            }
            else
            {
                green = MaxComponent(0, green + baseGreen);
            }
            if (blue + baseBlue > 255)
            {
                blue = 255;
            }
            else
            {
                blue = MaxComponent(0, blue + baseBlue);
            }
            return MakeColor(alpha, red, green, blue);
        }

        /// <summary>
        /// Forwards unchanged; it sits between RenderBackground and DrawGradientPanel in the call
        /// chain.
        /// </summary>
        internal static void DrawGradientPanelCore(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            DrawGradientPanel(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Forwards every argument unchanged to PaintGlassGradient.
        /// </summary>
        internal static void DrawGlassGradient(object g, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
        {
            PaintGlassGradient(g, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
        }

        /// <summary>
        /// Placeholder gradient ends for the brush before the blend replaces them.
        /// </summary>
        internal static Color TransparentColor()
        {
            return Color.Transparent;
        }

        /// <summary>
        /// Lightens or darkens a color by channel offsets through AdjustColorBrightness.
        /// </summary>
        internal static Color ShadeColor(Color color, int alpha, int red, int green, int blue)
        {
            return AdjustColorBrightness(color, alpha, red, green, blue);
        }

        /// <summary>
        /// The next three helpers cast their object arguments back to ColorBlend, float[], Color[]
        /// and LinearGradientBrush; any other type throws InvalidCastException.
        /// </summary>
        internal static void SetBlendPositions(object blend, object positions)
        {
            ((ColorBlend)blend).Positions = (float[])positions;
        }

        internal static void SetBlendColors(object blend, object colors)
        {
            ((ColorBlend)blend).Colors = (Color[])colors;
        }

        internal static void SetInterpolationColors(object brush, object blend)
        {
            ((LinearGradientBrush)brush).InterpolationColors = (ColorBlend)blend;
        }

        /// <summary>
        /// Returns the path as object, so callers cast it back to GraphicsPath and dispose it
        /// themselves. Every caller in this class passes correction as false.
        /// </summary>
        internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
        }

        /// <summary>
        /// The drawing helpers from here on cast g to Graphics and the brush, pen or path to its
        /// GDI+ type before the single call.
        /// </summary>
        internal static void FillGraphicsPath(object g, object brush, object path)
        {
            ((Graphics)g).FillPath((Brush)brush, (GraphicsPath)path);
        }

        /// <summary>
        /// Throws InvalidCastException if target does not implement IDisposable.
        /// </summary>
        internal static void DisposeObject(object target)
        {
            ((IDisposable)target).Dispose();
        }

        internal static Color MakeColor(int alpha, int red, int green, int blue)
        {
            return Color.FromArgb(alpha, red, green, blue);
        }

        /// <summary>
        /// Relies on the implicit Rectangle to RectangleF conversion, so fractional glass
        /// coordinates can be set afterwards.
        /// </summary>
        internal static RectangleF ToRectangleF(Rectangle rect)
        {
            return rect;
        }

        /// <summary>
        /// Draws the glass sheen through ControlPaintEx.DrawGlass, passing the centre and surround
        /// alpha values.
        /// </summary>
        internal static void DrawGlassEffect(object g, RectangleF glassRect, int alphaCenter, int alphaSurround)
        {
            CCWin.SkinControl.ControlPaintEx.DrawGlass((Graphics)g, glassRect, alphaCenter, alphaSurround);
        }

        internal static void DrawGraphicsPath(object g, object pen, object path)
        {
            ((Graphics)g).DrawPath((Pen)pen, (GraphicsPath)path);
        }

        internal static void FillRectangleWith(object g, object brush, Rectangle rect)
        {
            ((Graphics)g).FillRectangle((Brush)brush, rect);
        }

        internal static void DrawRectangleOutline(object g, object pen, Rectangle rect)
        {
            ((Graphics)g).DrawRectangle((Pen)pen, rect);
        }

        internal static void FillArrowPolygon(object g, object brush, object points)
        {
            ((Graphics)g).FillPolygon((Brush)brush, (Point[])points);
        }

        /// <summary>
        /// These ColorMap and ImageAttributes helpers are used only by DrawImageWithOpacity.
        /// </summary>
        internal static void SetOldColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).OldColor = color;
        }

        internal static void SetNewColor(object colorMap, Color color)
        {
            ((ColorMap)colorMap).NewColor = color;
        }

        /// <summary>
        /// Applies the remap table only to bitmap drawing, as its type argument is set by the
        /// caller.
        /// </summary>
        internal static void ApplyRemapTable(object attributes, object map, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetRemapTable((ColorMap[])map, type);
        }

        internal static void ApplyColorMatrix(object attributes, object matrix, ColorMatrixFlag flags, ColorAdjustType type)
        {
            ((ImageAttributes)attributes).SetColorMatrix((ColorMatrix)matrix, flags, type);
        }

        /// <summary>
        /// Width and height are read in pixels and give DrawImageSection its full source rectangle.
        /// </summary>
        internal static int GetImageWidth(object image)
        {
            return ((Image)image).Width;
        }

        internal static int GetImageHeight(object image)
        {
            return ((Image)image).Height;
        }

        /// <summary>
        /// Draws the source section into destRect, applying the remap and color matrix held in
        /// attributes.
        /// </summary>
        internal static void DrawImageSection(object g, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit unit, object attributes)
        {
            ((Graphics)g).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, unit, (ImageAttributes)attributes);
        }

        /// <summary>
        /// Converts to the Win32 integer form that SetPixel expects, dropping alpha.
        /// </summary>
        internal static int ToWin32Color(Color color)
        {
            return ColorTranslator.ToWin32(color);
        }

        /// <summary>
        /// Must be paired with ReleaseGraphicsHdc before the Graphics is used again.
        /// </summary>
        internal static IntPtr GetGraphicsHdc(object g)
        {
            return ((Graphics)g).GetHdc();
        }

        internal static void ReleaseGraphicsHdc(object g, IntPtr hdc)
        {
            ((Graphics)g).ReleaseHdc(hdc);
        }

        /// <summary>
        /// Used as a lower clamp: MaxComponent(0, sum) turns any negative channel sum into 0.
        /// </summary>
        internal static int MaxComponent(int first, int second)
        {
            return Math.Max(first, second);
        }
    }
}

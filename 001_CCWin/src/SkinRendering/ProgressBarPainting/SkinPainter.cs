/*
 * Paints skinned progress-bar surfaces with GDI+, along with small arrow glyphs and alpha-faded
 * images. Gradient calls pass through a chain: DrawDefaultGradient fixes the radius at 8,
 * DrawGradientWithRadius forwards to DrawGradientAtRatio, which fixes the base position at 0.45,
 * and DrawGradientWithRatio hands everything to PaintGradientCore. PaintGradientCore builds a
 * four-stop ColorBlend and fills either a rounded path or a plain rectangle. It can then add a
 * white highlight, a glass glow, and outer and inner borders. Most helpers take object parameters
 * and cast them to Graphics, Brush, Pen, GraphicsPath or ImageAttributes, so a mismatched argument
 * throws InvalidCastException at that cast.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CCWin;
using CCWin.SkinClass;
using CCWin.SkinControl;
using System.Windows.Forms;
namespace SkinRendering.ProgressBarPainting
{
	internal class SkinPainter
	{
		/// <summary>
		/// Supplies a corner radius of 8. The call then runs through DrawGradientWithRadius and
		/// DrawGradientAtRatio, which adds the 0.45 base position, before reaching
		/// PaintGradientCore.
		/// </summary>
		internal static void DrawDefaultGradient(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			DrawGradientWithRadius(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
		}
		/// <summary>
		/// Uses 0.45 as the base position, meaning the darker base band starts 45% of the way along
		/// the gradient axis.
		/// </summary>
		internal static void DrawGradientAtRatio(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			DrawGradientWithRatio(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
		}
		/// <summary>
		/// basePosition is the fraction along the gradient axis where the base colour band begins.
		/// It also splits the surface between the white highlight before it and the glass glow
		/// after it. The rect parameter is a struct copy, so the shrinking and inflating below
		/// never reach the caller.
		/// </summary>
		internal static void PaintGradientCore(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			if (drawBorder)
			{
				// GDI+ draws a one-pixel outline one pixel wider and taller than the rectangle it
				// is given, so shrinking first keeps the border inside the original bounds.
				rect.Width -= 1;
				rect.Height -= 1;
			}
			// LinearGradientBrush cannot be built on a rectangle with zero width or height, so
			// nothing is drawn. A 1-pixel-wide rect with drawBorder also ends up here after the
			// shrink.
			if (rect.Width == 0 || rect.Height == 0)
			{
				return;
			}
			// The two transparent endpoint colours are placeholders; the InterpolationColors set
			// below replaces them.
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, GetTransparentColor(), GetTransparentColor(), mode))
			{
				ColorBlend colorBlend = new ColorBlend();
				Color[] colors = new Color[4];
				// Both ends are lightened by +35 R, +24 G and +9 B, and the stop at basePosition
				// by +13 R, +8 G and +3 B, each clamped to 255. For example, base (0,120,215)
				// gives (35,144,224) at 0, (13,128,218) at 0.45, (0,120,215) at 0.50, and then
				// blends back to (35,144,224) at 1.
				colors[0] = ShiftColor(baseColor, 0, 35, 24, 9);
				colors[1] = ShiftColor(baseColor, 0, 13, 8, 3);
				colors[2] = baseColor;
				colors[3] = ShiftColor(baseColor, 0, 35, 24, 9);
				// Blend positions must climb from 0 to 1, so basePosition has to lie between 0 and
				// 0.95 to keep the third stop at or below 1.
				SetBlendPositions(colorBlend, new float[4]
				{
					0f,
					basePosition,
					basePosition + 0.05f,
					1f
				});
				SetBlendColors(colorBlend, colors);
				SetInterpolationColors(brush, colorBlend);
				if (style != RoundStyle.None)
				{
					// The rounded fill uses the caller's style and radius with correction off; the
					// border path later is built the same way, so outline and fill line up.
					using (GraphicsPath fillPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false))
					{
						FillGraphicsPath(graphics, brush, fillPath);
					}
					if (drawGlass)
					{
						// Only base colours with alpha above 80 get the half-opaque white overlay.
						// It covers the leading basePosition share of the rect and is always
						// rounded with RoundStyle.Top, even when the gradient runs horizontally.
						if (baseColor.A > 80)
						{
							Rectangle highlightRect = rect;
							if (mode == LinearGradientMode.Vertical)
							{
								// The length is truncated to whole pixels; height 20 at 0.45 gives
								// a 9-pixel highlight.
								highlightRect.Height = (int)(highlightRect.Height * basePosition);
							}
							else
							{
								highlightRect.Width = (int)(rect.Width * basePosition);
							}
							using (GraphicsPath highlightPath = (GraphicsPath)CreateRoundPath(highlightRect, roundWidth, RoundStyle.Top, false))
							{
								using (SolidBrush highlightBrush = new SolidBrush(MakeArgbColor(128, byte.MaxValue, byte.MaxValue, byte.MaxValue)))
								{
									FillGraphicsPath(graphics, highlightBrush, highlightPath);
								}
							}
						}
						// The glass area starts at the base position and is twice the remaining
						// length, so it extends past the rect. With Y 0, height 20 and 0.45, it
						// gets Y 9 and height 22. ControlPaintEx.DrawGlass receives centre alpha
						// 170 here and surround alpha 0.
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
						DrawGlassEffect(graphics, glassRect, 170, 0);
					}
					if (drawBorder)
					{
						// The outer border follows the fill path; after the one-pixel inflate-in,
						// the inner border traces a matching path just inside it in
						// innerBorderColor.
						using (GraphicsPath borderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false))
						{
							using (Pen borderPen = new Pen(borderColor))
							{
								DrawPathWithPen(graphics, borderPen, borderPath);
							}
						}
						rect.Inflate(-1, -1);
						using (GraphicsPath innerBorderPath = (GraphicsPath)CreateRoundPath(rect, roundWidth, style, false))
						{
							using (Pen innerBorderPen = new Pen(innerBorderColor))
							{
								DrawPathWithPen(graphics, innerBorderPen, innerBorderPath);
							}
						}
					}
				}
				else
				{
					// The square-cornered branch repeats the rounded steps with plain rectangles.
					// Its glass glow uses a stronger centre alpha of 200.
					FillRectangleWithBrush(graphics, brush, rect);
					if (drawGlass)
					{
						if (baseColor.A > 80)
						{
							Rectangle highlightRect = rect;
							if (mode == LinearGradientMode.Vertical)
							{
								highlightRect.Height = (int)(highlightRect.Height * basePosition);
							}
							else
							{
								highlightRect.Width = (int)(rect.Width * basePosition);
							}
							using (SolidBrush highlightBrush = new SolidBrush(MakeArgbColor(128, byte.MaxValue, byte.MaxValue, byte.MaxValue)))
							{
								FillRectangleWithBrush(graphics, highlightBrush, highlightRect);
							}
						}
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
						DrawGlassEffect(graphics, glassRect, 200, 0);
					}
					if (drawBorder)
					{
						using (Pen borderPen = new Pen(borderColor))
						{
							DrawRectangleWithPen(graphics, borderPen, rect);
						}
						rect.Inflate(-1, -1);
						using (Pen innerBorderPen = new Pen(innerBorderColor))
						{
							DrawRectangleWithPen(graphics, innerBorderPen, rect);
						}
					}
				}
			}
		}
		/// <summary>
		/// Fills a fixed-size triangle centred in rect, independent of rect's size. Left and Right
		/// arrows span 3 by 8 pixels, and Up and the default span 8 by 3. The default case draws a
		/// downward arrow for Down and any other value. The brush belongs to the caller and is not
		/// disposed here.
		/// </summary>
		internal static void DrawArrow(object graphics, Rectangle rect, ArrowDirection direction, object brush)
		{
			Point center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			Point[] points;
			switch (direction)
			{
			case ArrowDirection.Left:
				points = new Point[3]
				{
					new Point(center.X + 1, center.Y - 4),
					new Point(center.X + 1, center.Y + 4),
					new Point(center.X - 2, center.Y)
				};
				break;
			case ArrowDirection.Up:
				points = new Point[3]
				{
					new Point(center.X - 4, center.Y + 1),
					new Point(center.X + 4, center.Y + 1),
					new Point(center.X, center.Y - 2)
				};
				break;
			case ArrowDirection.Right:
				points = new Point[3]
				{
					new Point(center.X - 2, center.Y - 4),
					new Point(center.X - 2, center.Y + 4),
					new Point(center.X + 1, center.Y)
				};
				break;
			default:
				points = new Point[3]
				{
					new Point(center.X - 4, center.Y - 1),
					new Point(center.X + 4, center.Y - 1),
					new Point(center.X, center.Y + 2)
				};
				break;
			}
			FillPolygonWithBrush(graphics, brush, points);
		}
		/// <summary>
		/// Draws the whole image scaled into rect, with opaque pure-green pixels remapped to fully
		/// transparent. The colour matrix multiplies every pixel's alpha by the alpha argument, so
		/// 1 leaves the image as is, 0.5 halves its opacity and 0 hides it. Both adjustments target
		/// ColorAdjustType.Bitmap.
		/// </summary>
		internal static void DrawTintedImage(object graphics, object image, Rectangle rect, float alpha)
		{
			using (ImageAttributes imageAttributes = new ImageAttributes())
			{
				ColorMap colorMap = new ColorMap();
				SetColorMapOldColor(colorMap, MakeArgbColor(255, 0, 255, 0));
				SetColorMapNewColor(colorMap, MakeArgbColor(0, 0, 0, 0));
				ColorMap[] remapTable = new ColorMap[1];
				remapTable[0] = colorMap;
				SetRemapTable(imageAttributes, remapTable, ColorAdjustType.Bitmap);
				float[][] matrixItems = new float[5][];
				matrixItems[0] = new float[5] { 1f, 0f, 0f, 0f, 0f };
				matrixItems[1] = new float[5] { 0f, 1f, 0f, 0f, 0f };
				matrixItems[2] = new float[5] { 0f, 0f, 1f, 0f, 0f };
				matrixItems[3] = new float[5] { 0f, 0f, 0f, alpha, 0f };
				matrixItems[4] = new float[5] { 0f, 0f, 0f, 0f, 1f };
				ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
				SetColorMatrix(imageAttributes, colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				// The source rectangle is the full image measured in pixels, matching
				// GraphicsUnit.Pixel.
				DrawImageWithAttributes(graphics, image, rect, 0, 0, GetImageWidth(image), GetImageHeight(image), GraphicsUnit.Pixel, imageAttributes);
			}
		}
		/// <summary>
		/// Adds a signed delta to each channel and clamps the result to 0 to 255. For example, R
		/// 240 plus 35 gives 255, and G 10 plus -30 gives 0.
		/// </summary>
		internal static Color AdjustColorChannels(Color color, int alpha, int red, int green, int blue)
		{
			int baseAlpha = color.A;
			int baseRed = color.R;
			int baseGreen = color.G;
			int baseBlue = color.B;
			// The upper bound is checked on the raw sum; MaxInt handles the lower bound so
			// negative deltas cannot go below zero.
			if (alpha + baseAlpha > 255)
			{
				alpha = 255;
			}
			else
			{
				alpha = MaxInt(0, alpha + baseAlpha);
			}
			if (red + baseRed > 255)
			{
				red = 255;
			}
			else
			{
				red = MaxInt(0, red + baseRed);
			}
			if (green + baseGreen > 255)
			{
				green = 255;
			}
			else
			{
				green = MaxInt(0, green + baseGreen);
			}
			if (blue + baseBlue > 255)
			{
				blue = 255;
			}
			else
			{
				blue = MaxInt(0, blue + baseBlue);
			}
			return MakeArgbColor(alpha, red, green, blue);
		}

		internal static void DrawGradientWithRadius(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			DrawGradientAtRatio(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
		}

		internal static void DrawGradientWithRatio(object graphics, Rectangle rect, Color baseColor, Color borderColor, Color innerBorderColor, RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, LinearGradientMode mode)
		{
			PaintGradientCore(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
		}

		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		/// <summary>
		/// Used by PaintGradientCore for its lightened stops, with an alpha delta of 0 so the base
		/// colour's transparency is kept.
		/// </summary>
		internal static Color ShiftColor(Color color, int alpha, int red, int green, int blue)
		{
			return AdjustColorChannels(color, alpha, red, green, blue);
		}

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
		/// Returns a GraphicsPath as object; callers cast it and must dispose it, as
		/// PaintGradientCore does with its using blocks.
		/// </summary>
		internal static object CreateRoundPath(Rectangle rect, int radius, RoundStyle style, bool correction)
		{
			return GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}

		internal static void FillGraphicsPath(object graphics, object brush, object path)
		{
			((Graphics)graphics).FillPath((Brush)brush, (GraphicsPath)path);
		}

		/// <summary>
		/// Throws InvalidCastException for anything that does not implement IDisposable.
		/// </summary>
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		internal static Color MakeArgbColor(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(alpha, red, green, blue);
		}

		/// <summary>
		/// Relies on the implicit Rectangle to RectangleF conversion, so the glass area can take
		/// fractional edges.
		/// </summary>
		internal static RectangleF ToRectangleF(Rectangle rect)
		{
			return rect;
		}

		/// <summary>
		/// alphaCenter and alphaSurround are passed straight to ControlPaintEx.DrawGlass;
		/// PaintGradientCore passes 170 or 200 for the centre and 0 for the surround.
		/// </summary>
		internal static void DrawGlassEffect(object graphics, RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			ControlPaintEx.DrawGlass((Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}

		internal static void DrawPathWithPen(object graphics, object pen, object path)
		{
			((Graphics)graphics).DrawPath((Pen)pen, (GraphicsPath)path);
		}

		internal static void FillRectangleWithBrush(object graphics, object brush, Rectangle rect)
		{
			((Graphics)graphics).FillRectangle((Brush)brush, rect);
		}

		internal static void DrawRectangleWithPen(object graphics, object pen, Rectangle rect)
		{
			((Graphics)graphics).DrawRectangle((Pen)pen, rect);
		}

		internal static void FillPolygonWithBrush(object graphics, object brush, object points)
		{
			((Graphics)graphics).FillPolygon((Brush)brush, (Point[])points);
		}

		internal static void SetColorMapOldColor(object colorMap, Color color)
		{
			((ColorMap)colorMap).OldColor = color;
		}

		internal static void SetColorMapNewColor(object colorMap, Color color)
		{
			((ColorMap)colorMap).NewColor = color;
		}

		internal static void SetRemapTable(object imageAttributes, object map, ColorAdjustType type)
		{
			((ImageAttributes)imageAttributes).SetRemapTable((ColorMap[])map, type);
		}

		internal static void SetColorMatrix(object imageAttributes, object matrix, ColorMatrixFlag flags, ColorAdjustType type)
		{
			((ImageAttributes)imageAttributes).SetColorMatrix((ColorMatrix)matrix, flags, type);
		}

		internal static int GetImageWidth(object image)
		{
			return ((Image)image).Width;
		}

		internal static int GetImageHeight(object image)
		{
			return ((Image)image).Height;
		}

		internal static void DrawImageWithAttributes(object graphics, object image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight, GraphicsUnit srcUnit, object imageAttributes)
		{
			((Graphics)graphics).DrawImage((Image)image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, (ImageAttributes)imageAttributes);
		}

		/// <summary>
		/// Serves as the lower clamp in AdjustColorChannels.
		/// </summary>
		internal static int MaxInt(int first, int second)
		{
			return Math.Max(first, second);
		}
	}
}

/*
 * Paints skinned tool-strip backgrounds and small arrow glyphs with GDI+. PaintRoundedGradient
 * fixes the corner radius at 8, PaintGradientWithRadius and PaintGradientAtRatio only pass their
 * arguments on, and PaintGradientWithDefaultRatio fixes the split ratio at 0.45. All of these
 * calls end in PaintGradientCore, which fills a plain or rounded shape with either a flat colour
 * or a glass gradient, then optionally adds a glare, a white highlight and a two-pixel border.
 * Graphics objects, brushes, pens and paths travel as object and are cast back inside one-line
 * wrappers, so passing the wrong type throws InvalidCastException. The class holds no state, and
 * each GDI+ object a call creates is disposed before it returns.
 */
namespace SkinRendering.ToolStripPainting
{
	internal class SkinPainter
	{
		/// <summary>
		/// Fixes the corner radius at 8; the split ratio then comes from
		/// PaintGradientWithDefaultRatio as 0.45.
		/// </summary>
		internal static void PaintRoundedGradient(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainter.PaintGradientWithRadius(graphics, rect, baseColor, borderColor, innerBorderColor, style, 8, drawBorder, drawGlass, mode);
		}
		/// <summary>
		/// The 0.45 ratio puts the sharp change from the light upper band to the base colour just
		/// under halfway across the shape.
		/// </summary>
		internal static void PaintGradientWithDefaultRatio(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainter.PaintGradientAtRatio(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, 0.45f, drawBorder, drawGlass, mode);
		}
		/// <summary>
		/// The work runs in a fixed order: build the gradient brush, fill the shape, draw the glare
		/// and highlight over the fill, then draw the outer and inner borders last so the fill does
		/// not cover them. The basePosition argument sets both the gradient stops and the size of
		/// the glare and highlight areas.
		/// </summary>
		internal static void PaintGradientCore(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			// A one-pixel pen outline covers Width + 1 by Height + 1 pixels, so shrinking by one
			// keeps the border inside the rectangle the caller passed in.
			if (drawBorder)
			{
				rect.Width -= 1;
			}
			if (drawBorder)
			{
				rect.Height -= 1;
			}
			// The LinearGradientBrush constructor throws on an empty rectangle, so zero or
			// negative sizes return here. For example, a 1x1 rectangle with drawBorder set becomes
			// 0x0 and nothing is drawn.
			if (rect.Width < 1)
			{
				return;
			}
			if (rect.Height < 1)
			{
				return;
			}
			// Both end colours are transparent placeholders, because the InterpolationColors set
			// below replace them.
			System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, SkinPainter.TransparentColor(), SkinPainter.TransparentColor(), mode);
			try
			{
				// The stops are lightened copies of the base colour, and the first and last stops
				// match. For example, base RGB (100,150,200) gives c2 and c5 = (135,174,209) and
				// c3 = (113,158,203), with alpha left unchanged.
				System.Drawing.Color c2 = SkinPainter.AdjustColor(baseColor, 0, 35, 24, 9);
				System.Drawing.Color c3 = SkinPainter.AdjustColor(baseColor, 0, 13, 8, 3);
				System.Drawing.Color c4 = baseColor;
				System.Drawing.Color c5 = SkinPainter.AdjustColor(baseColor, 0, 35, 24, 9);
				System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
				float[] positions = new float[4];
				SkinPainter.SetColorBlendPositions(colorBlend, positions);
				// With basePosition 0.45 the stops fall at 0, 0.45, 0.5 and 1. The colour fades
				// from c2 to c3, changes sharply to the base colour within 5%, then lightens back
				// toward c5. The stops keep rising only while basePosition lies between 0 and
				// 0.95.
				positions[0] = 0f;
				positions[1] = basePosition;
				positions[2] = basePosition + 0.05f;
				positions[3] = 1f;
				SkinPainter.SetColorBlendColors(colorBlend, new System.Drawing.Color[]
				{
					c2,
					c3,
					c4,
					c5
				});
				SkinPainter.SetInterpolationColors(linearGradientBrush, colorBlend);
				System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(baseColor);
				System.Drawing.Brush brush;
				// With drawGlass off, the gradient brush is built but not used, and the shape gets
				// a flat base-colour fill.
				if (drawGlass)
				{
					brush = linearGradientBrush;
				}
				else
				{
					brush = solidBrush;
				}
				// A rounded style fills and outlines paths built by GraphicsPathHelper;
				// RoundStyle.None uses plain rectangle calls in the else branch.
				if (style != CCWin.SkinClass.RoundStyle.None)
				{
					System.Drawing.Drawing2D.GraphicsPath graphicsPath = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(rect, roundWidth, style, false);
					try
					{
						SkinPainter.FillPathWithBrush(graphics, brush, graphicsPath);
					}
					finally
					{
						if (graphicsPath != null)
						{
							SkinPainter.DisposeObject(graphicsPath);
						}
					}
					if (drawGlass)
					{
						// The glare rectangle starts at the split point and is twice as deep as
						// the part below it, so it is centred on the far edge. For example, Y=0,
						// Height=20 and ratio 0.45 give Y=9 and Height=22, which spans 9 to 31 and
						// is centred on 20.
						System.Drawing.RectangleF glassRect = SkinPainter.ToRectangleF(rect);
						if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							glassRect.Y = rect.Y + rect.Height * basePosition;
							glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
						}
						else
						{
							glassRect.X = rect.X + rect.Width * basePosition;
							glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
						}
						SkinPainter.DrawGlassEffect(graphics, glassRect, 170, 0);
						// The white highlight covers the part before the split and is only drawn
						// when the base colour is not fully transparent.
						if (baseColor.A > 0)
						{
							System.Drawing.Rectangle highlightRect = rect;
							if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
							{
								// The cast truncates the size: a height of 20 at ratio 0.45 gives
								// 9. The path below always rounds only the top corners, whatever
								// style the outer shape uses.
								highlightRect.Height = (int)(highlightRect.Height * basePosition);
							}
							else
							{
								highlightRect.Width = (int)(rect.Width * basePosition);
							}
							System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(highlightRect, roundWidth, CCWin.SkinClass.RoundStyle.Top, false);
							try
							{
								System.Drawing.SolidBrush solidBrush2 = new System.Drawing.SolidBrush(SkinPainter.ColorFromArgb(128, 255, 255, 255));
								try
								{
									SkinPainter.FillPathWithBrush(graphics, solidBrush2, graphicsPath2);
								}
								finally
								{
									if (solidBrush2 != null)
									{
										SkinPainter.DisposeObject(solidBrush2);
									}
								}
							}
							finally
							{
								if (graphicsPath2 != null)
								{
									SkinPainter.DisposeObject(graphicsPath2);
								}
							}
						}
					}
					// The outer border uses the rectangle that was filled. The inner border is one
					// pixel in on every side, because Inflate(-1,-1) moves X and Y by 1 and
					// shrinks Width and Height by 2.
					if (drawBorder)
					{
						System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(rect, roundWidth, style, false);
						try
						{
							System.Drawing.Pen pen = new System.Drawing.Pen(borderColor);
							try
							{
								SkinPainter.DrawOutlinePath(graphics, pen, graphicsPath3);
							}
							finally
							{
								if (pen != null)
								{
									SkinPainter.DisposeObject(pen);
								}
							}
						}
						finally
						{
							if (graphicsPath3 != null)
							{
								SkinPainter.DisposeObject(graphicsPath3);
							}
						}
						// This changes rect in place, so every drawing step that needs the
						// full-size rectangle has to come before this line.
						rect.Inflate(-1, -1);
						System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(rect, roundWidth, style, false);
						try
						{
							System.Drawing.Pen pen = new System.Drawing.Pen(innerBorderColor);
							try
							{
								SkinPainter.DrawOutlinePath(graphics, pen, graphicsPath4);
							}
							finally
							{
								if (pen != null)
								{
									SkinPainter.DisposeObject(pen);
								}
							}
						}
						finally
						{
							if (graphicsPath4 != null)
							{
								SkinPainter.DisposeObject(graphicsPath4);
							}
						}
					}
				}
				else
				{
					// The square-cornered branch follows the same steps as the rounded one. The
					// differences are that it passes 200 instead of 170 to the glare call and
					// draws the highlight only when alpha is above 80.
					SkinPainter.FillRectangleWithBrush(graphics, brush, rect);
					if (drawGlass)
					{
						System.Drawing.RectangleF glassRect = SkinPainter.ToRectangleF(rect);
						if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							glassRect.Y = rect.Y + rect.Height * basePosition;
							glassRect.Height = (rect.Height - rect.Height * basePosition) * 2f;
						}
						else
						{
							glassRect.X = rect.X + rect.Width * basePosition;
							glassRect.Width = (rect.Width - rect.Width * basePosition) * 2f;
						}
						SkinPainter.DrawGlassEffect(graphics, glassRect, 200, 0);
						if (baseColor.A > 80)
						{
							System.Drawing.Rectangle highlightRect = rect;
							if (mode == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
							{
								highlightRect.Height = (int)(highlightRect.Height * basePosition);
							}
							else
							{
								highlightRect.Width = (int)(rect.Width * basePosition);
							}
							System.Drawing.SolidBrush solidBrush3 = new System.Drawing.SolidBrush(SkinPainter.ColorFromArgb(128, 255, 255, 255));
							try
							{
								SkinPainter.FillRectangleWithBrush(graphics, solidBrush3, highlightRect);
							}
							finally
							{
								if (solidBrush3 != null)
								{
									SkinPainter.DisposeObject(solidBrush3);
								}
							}
						}
					}
					// As in the rounded branch, the outer outline is drawn first and the inner
					// outline follows at one pixel in.
					if (drawBorder)
					{
						System.Drawing.Pen pen2 = new System.Drawing.Pen(borderColor);
						try
						{
							SkinPainter.DrawRectangleOutline(graphics, pen2, rect);
						}
						finally
						{
							if (pen2 != null)
							{
								SkinPainter.DisposeObject(pen2);
							}
						}
						rect.Inflate(-1, -1);
						System.Drawing.Pen pen = new System.Drawing.Pen(innerBorderColor);
						try
						{
							SkinPainter.DrawRectangleOutline(graphics, pen, rect);
						}
						finally
						{
							if (pen != null)
							{
								SkinPainter.DisposeObject(pen);
							}
						}
					}
				}
				SkinPainter.DisposeObject(solidBrush);
			}
			finally
			{
				if (linearGradientBrush != null)
				{
					SkinPainter.DisposeObject(linearGradientBrush);
				}
			}
		}
		/// <summary>
		/// Fills a small triangle centred in rect using integer division. For example, rect
		/// (0,0,10,10) gives centre (5,5), and Up gives points (2,7), (8,7), (5,3). Left and Right
		/// are three pixels deep, and the default case covers Down and any other value.
		/// </summary>
		internal static void DrawArrow(object graphics, System.Drawing.Rectangle rect, System.Windows.Forms.ArrowDirection direction, object brush)
		{
			System.Drawing.Point center = new System.Drawing.Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			System.Drawing.Point[] points = null;
			switch (direction)
			{
			case System.Windows.Forms.ArrowDirection.Up:
			{
				points = new System.Drawing.Point[]
				{
					new System.Drawing.Point(center.X - 3, center.Y + 2),
					new System.Drawing.Point(center.X + 3, center.Y + 2),
					new System.Drawing.Point(center.X, center.Y - 2)
				};
				break;
			}
			case System.Windows.Forms.ArrowDirection.Left:
			{
				points = new System.Drawing.Point[]
				{
					new System.Drawing.Point(center.X + 2, center.Y - 3),
					new System.Drawing.Point(center.X + 2, center.Y + 3),
					new System.Drawing.Point(center.X - 1, center.Y)
				};
				break;
			}
			case System.Windows.Forms.ArrowDirection.Right:
			{
				points = new System.Drawing.Point[]
				{
					new System.Drawing.Point(center.X - 2, center.Y - 3),
					new System.Drawing.Point(center.X - 2, center.Y + 3),
					new System.Drawing.Point(center.X + 1, center.Y)
				};
				break;
			}
			default:
			{
				points = new System.Drawing.Point[]
				{
					new System.Drawing.Point(center.X - 3, center.Y - 1),
					new System.Drawing.Point(center.X + 3, center.Y - 1),
					new System.Drawing.Point(center.X, center.Y + 2)
				};
				break;
			}
			}
			// FillPolygon closes the three points into a triangle.
			SkinPainter.FillPolygonWithBrush(graphics, brush, points);
		}
		/// <summary>
		/// Adds a signed offset to each channel and clamps the sum to 0–255, so Color.FromArgb
		/// never gets a component outside its range. For example, R=250 with +35 gives 255, and
		/// R=10 with -20 gives 0. Alpha is treated the same way.
		/// </summary>
		internal static System.Drawing.Color OffsetColor(System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			int baseAlpha = color.A;
			int baseRed = color.R;
			int baseGreen = color.G;
			int baseBlue = color.B;
			if (alpha + baseAlpha > 255)
			{
				alpha = 255;
			}
			else
			{
				alpha = SkinPainter.MaxInt(0, alpha + baseAlpha);
			}
			if (red + baseRed > 255)
			{
				red = 255;
			}
			else
			{
				red = SkinPainter.MaxInt(0, red + baseRed);
			}
			if (green + baseGreen > 255)
			{
				green = 255;
			}
			else
			{
				green = SkinPainter.MaxInt(0, green + baseGreen);
			}
			if (blue + baseBlue > 255)
			{
				blue = 255;
			}
			else
			{
				blue = SkinPainter.MaxInt(0, blue + baseBlue);
			}
			return SkinPainter.ColorFromArgb(alpha, red, green, blue);
		}
		/// <summary>
		/// Passes its arguments straight on; the 0.45 ratio is added one level further down.
		/// </summary>
		internal static void PaintGradientWithRadius(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int roundWidth, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainter.PaintGradientWithDefaultRatio(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, drawBorder, drawGlass, mode);
		}
		/// <summary>
		/// Passes its arguments straight on to PaintGradientCore.
		/// </summary>
		internal static void PaintGradientAtRatio(object graphics, System.Drawing.Rectangle rect, System.Drawing.Color baseColor, System.Drawing.Color borderColor, System.Drawing.Color innerBorderColor, CCWin.SkinClass.RoundStyle style, int roundWidth, float basePosition, bool drawBorder, bool drawGlass, System.Drawing.Drawing2D.LinearGradientMode mode)
		{
			SkinPainter.PaintGradientCore(graphics, rect, baseColor, borderColor, innerBorderColor, style, roundWidth, basePosition, drawBorder, drawGlass, mode);
		}
		internal static System.Drawing.Color TransparentColor()
		{
			return System.Drawing.Color.Transparent;
		}
		/// <summary>
		/// Has the same effect as OffsetColor, including the clamping.
		/// </summary>
		internal static System.Drawing.Color AdjustColor(System.Drawing.Color color, int alpha, int red, int green, int blue)
		{
			return SkinPainter.OffsetColor(color, alpha, red, green, blue);
		}
		/// <summary>
		/// The blend keeps whatever array it receives here, so the values in that array decide the
		/// gradient stops.
		/// </summary>
		internal static void SetColorBlendPositions(object blend, object positions)
		{
			((System.Drawing.Drawing2D.ColorBlend)blend).Positions = (float[])positions;
		}
		internal static void SetColorBlendColors(object blend, object colors)
		{
			((System.Drawing.Drawing2D.ColorBlend)blend).Colors = (System.Drawing.Color[])colors;
		}
		/// <summary>
		/// The blend needs positions that start at 0 and end at 1, one for each colour;
		/// PaintGradientCore supplies four of each.
		/// </summary>
		internal static void SetInterpolationColors(object brush, object blend)
		{
			((System.Drawing.Drawing2D.LinearGradientBrush)brush).InterpolationColors = (System.Drawing.Drawing2D.ColorBlend)blend;
		}
		/// <summary>
		/// Returns a new path as object, and the caller must cast it and dispose it.
		/// PaintGradientCore passes false for correction in every call.
		/// </summary>
		internal static object CreateRoundedPath(System.Drawing.Rectangle rect, int radius, CCWin.SkinClass.RoundStyle style, bool correction)
		{
			return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}
		internal static void FillPathWithBrush(object graphics, object brush, object path)
		{
			((System.Drawing.Graphics)graphics).FillPath((System.Drawing.Brush)brush, (System.Drawing.Drawing2D.GraphicsPath)path);
		}
		/// <summary>
		/// A null argument would throw NullReferenceException, so callers check for null before
		/// calling.
		/// </summary>
		internal static void DisposeObject(object disposable)
		{
			((System.IDisposable)disposable).Dispose();
		}
		/// <summary>
		/// Uses the implicit conversion from Rectangle to RectangleF, so the float fields can take
		/// fractional glare offsets.
		/// </summary>
		internal static System.Drawing.RectangleF ToRectangleF(System.Drawing.Rectangle rect)
		{
			return rect;
		}
		/// <summary>
		/// PaintGradientCore passes 170 or 200 as alphaCenter and 0 as alphaSurround.
		/// </summary>
		internal static void DrawGlassEffect(object graphics, System.Drawing.RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			CCWin.SkinControl.ControlPaintEx.DrawGlass((System.Drawing.Graphics)graphics, glassRect, alphaCenter, alphaSurround);
		}
		/// <summary>
		/// Color.FromArgb throws ArgumentException for any component outside 0–255.
		/// </summary>
		internal static System.Drawing.Color ColorFromArgb(int alpha, int red, int green, int blue)
		{
			return System.Drawing.Color.FromArgb(alpha, red, green, blue);
		}
		internal static void DrawOutlinePath(object graphics, object pen, object path)
		{
			((System.Drawing.Graphics)graphics).DrawPath((System.Drawing.Pen)pen, (System.Drawing.Drawing2D.GraphicsPath)path);
		}
		internal static void FillRectangleWithBrush(object graphics, object brush, System.Drawing.Rectangle rect)
		{
			((System.Drawing.Graphics)graphics).FillRectangle((System.Drawing.Brush)brush, rect);
		}
		internal static void DrawRectangleOutline(object graphics, object pen, System.Drawing.Rectangle rect)
		{
			((System.Drawing.Graphics)graphics).DrawRectangle((System.Drawing.Pen)pen, rect);
		}
		internal static void FillPolygonWithBrush(object graphics, object brush, object points)
		{
			((System.Drawing.Graphics)graphics).FillPolygon((System.Drawing.Brush)brush, (System.Drawing.Point[])points);
		}
		/// <summary>
		/// OffsetColor uses this as the lower clamp at zero.
		/// </summary>
		internal static int MaxInt(int first, int second)
		{
			return System.Math.Max(first, second);
		}
	}
}

namespace SkinRendering.ToolStripPainting
{
	internal class SkinPainter
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintRoundedGradient(object a, System.Drawing.Rectangle b, System.Drawing.Color c, System.Drawing.Color e, System.Drawing.Color f, CCWin.SkinClass.RoundStyle g, bool h, bool i, System.Drawing.Drawing2D.LinearGradientMode m)
		{
			SkinPainter.PaintGradientWithRadius(a, b, c, e, f, g, 8, h, i, m);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintGradientWithDefaultRatio(object a, System.Drawing.Rectangle b, System.Drawing.Color c, System.Drawing.Color e, System.Drawing.Color f, CCWin.SkinClass.RoundStyle g, int h, bool i, bool m, System.Drawing.Drawing2D.LinearGradientMode n)
		{
			SkinPainter.PaintGradientAtRatio(a, b, c, e, f, g, h, 0.45f, i, m, n);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintGradientCore(object a, System.Drawing.Rectangle b, System.Drawing.Color c, System.Drawing.Color e, System.Drawing.Color f, CCWin.SkinClass.RoundStyle g, int h, float i, bool m, bool n, System.Drawing.Drawing2D.LinearGradientMode o)
		{
			if (m)
			{
				b.Width -= 1;
			}
			if (m)
			{
				b.Height -= 1;
			}
			if (b.Width < 1)
			{
				return;
			}
			if (b.Height < 1)
			{
				return;
			}
			System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(b, SkinPainter.TransparentColor(), SkinPainter.TransparentColor(), o);
			try
			{
				System.Drawing.Color c2 = SkinPainter.AdjustColor(c, 0, 35, 24, 9);
				System.Drawing.Color c3 = SkinPainter.AdjustColor(c, 0, 13, 8, 3);
				System.Drawing.Color c4 = c;
				System.Drawing.Color c5 = SkinPainter.AdjustColor(c, 0, 35, 24, 9);
				System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
				float[] array = new float[4];
				SkinPainter.SetColorBlendPositions(colorBlend, array);
				array[0] = 0f;
				array[1] = i;
				array[2] = i + 0.05f;
				array[3] = 1f;
				SkinPainter.SetColorBlendColors(colorBlend, new System.Drawing.Color[]
				{
					c2,
					c3,
					c4,
					c5
				});
				SkinPainter.SetInterpolationColors(linearGradientBrush, colorBlend);
				System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(c);
				System.Drawing.Brush brush;
				if (n)
				{
					brush = linearGradientBrush;
				}
				else
				{
					brush = solidBrush;
				}
				System.Drawing.Brush brush2 = brush;
				if (g != CCWin.SkinClass.RoundStyle.None)
				{
					System.Drawing.Drawing2D.GraphicsPath graphicsPath = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(b, h, g, false);
					try
					{
						SkinPainter.FillPathWithBrush(a, brush2, graphicsPath);
					}
					finally
					{
						if (graphicsPath != null)
						{
							SkinPainter.DisposeObject(graphicsPath);
						}
					}
					if (n)
					{
						System.Drawing.RectangleF glassRect = SkinPainter.ToRectangleF(b);
						if (o == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							glassRect.Y = (float)b.Y + (float)b.Height * i;
							glassRect.Height = ((float)b.Height - (float)b.Height * i) * 2f;
						}
						else
						{
							glassRect.X = (float)b.X + (float)b.Width * i;
							glassRect.Width = ((float)b.Width - (float)b.Width * i) * 2f;
						}
						SkinPainter.DrawGlassEffect(a, glassRect, 170, 0);
						if (c.A > 0)
						{
							System.Drawing.Rectangle rect = b;
							if (o == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
							{
								rect.Height = (int)((float)rect.Height * i);
							}
							else
							{
								rect.Width = (int)((float)b.Width * i);
							}
							System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(rect, h, CCWin.SkinClass.RoundStyle.Top, false);
							try
							{
								System.Drawing.SolidBrush solidBrush2 = new System.Drawing.SolidBrush(SkinPainter.ColorFromArgb(128, 255, 255, 255));
								try
								{
									SkinPainter.FillPathWithBrush(a, solidBrush2, graphicsPath2);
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
					if (m)
					{
						System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(b, h, g, false);
						try
						{
							System.Drawing.Pen pen = new System.Drawing.Pen(e);
							try
							{
								SkinPainter.DrawOutlinePath(a, pen, graphicsPath3);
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
						b.Inflate(-1, -1);
						System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = (System.Drawing.Drawing2D.GraphicsPath)SkinPainter.CreateRoundedPath(b, h, g, false);
						try
						{
							System.Drawing.Pen pen = new System.Drawing.Pen(f);
							try
							{
								SkinPainter.DrawOutlinePath(a, pen, graphicsPath4);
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
					SkinPainter.FillRectangleWithBrush(a, brush2, b);
					if (n)
					{
						System.Drawing.RectangleF glassRect2 = SkinPainter.ToRectangleF(b);
						if (o == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
						{
							glassRect2.Y = (float)b.Y + (float)b.Height * i;
							glassRect2.Height = ((float)b.Height - (float)b.Height * i) * 2f;
						}
						else
						{
							glassRect2.X = (float)b.X + (float)b.Width * i;
							glassRect2.Width = ((float)b.Width - (float)b.Width * i) * 2f;
						}
						SkinPainter.DrawGlassEffect(a, glassRect2, 200, 0);
						if (c.A > 80)
						{
							System.Drawing.Rectangle rect2 = b;
							if (o == System.Drawing.Drawing2D.LinearGradientMode.Vertical)
							{
								rect2.Height = (int)((float)rect2.Height * i);
							}
							else
							{
								rect2.Width = (int)((float)b.Width * i);
							}
							System.Drawing.SolidBrush solidBrush3 = new System.Drawing.SolidBrush(SkinPainter.ColorFromArgb(128, 255, 255, 255));
							try
							{
								SkinPainter.FillRectangleWithBrush(a, solidBrush3, rect2);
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
					if (m)
					{
						System.Drawing.Pen pen2 = new System.Drawing.Pen(e);
						try
						{
							SkinPainter.DrawRectangleOutline(a, pen2, b);
						}
						finally
						{
							if (pen2 != null)
							{
								SkinPainter.DisposeObject(pen2);
							}
						}
						b.Inflate(-1, -1);
						System.Drawing.Pen pen = new System.Drawing.Pen(f);
						try
						{
							SkinPainter.DrawRectangleOutline(a, pen, b);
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
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawArrow(object a, System.Drawing.Rectangle b, System.Windows.Forms.ArrowDirection c, object e)
		{
			System.Drawing.Point point = new System.Drawing.Point(b.Left + b.Width / 2, b.Top + b.Height / 2);
			System.Drawing.Point[] array = null;
			switch (c)
			{
			case System.Windows.Forms.ArrowDirection.Up:
			{
				System.Drawing.Point[] array2 = new System.Drawing.Point[]
				{
					new System.Drawing.Point(point.X - 3, point.Y + 2),
					new System.Drawing.Point(point.X + 3, point.Y + 2),
					new System.Drawing.Point(point.X, point.Y - 2)
				};
				array = array2;
				break;
			}
			case System.Windows.Forms.ArrowDirection.Left:
			{
				System.Drawing.Point[] array2 = new System.Drawing.Point[]
				{
					new System.Drawing.Point(point.X + 2, point.Y - 3),
					new System.Drawing.Point(point.X + 2, point.Y + 3),
					new System.Drawing.Point(point.X - 1, point.Y)
				};
				array = array2;
				break;
			}
			case System.Windows.Forms.ArrowDirection.Right:
			{
				System.Drawing.Point[] array2 = new System.Drawing.Point[]
				{
					new System.Drawing.Point(point.X - 2, point.Y - 3),
					new System.Drawing.Point(point.X - 2, point.Y + 3),
					new System.Drawing.Point(point.X + 1, point.Y)
				};
				array = array2;
				break;
			}
			default:
			{
				System.Drawing.Point[] array2 = new System.Drawing.Point[]
				{
					new System.Drawing.Point(point.X - 3, point.Y - 1),
					new System.Drawing.Point(point.X + 3, point.Y - 1),
					new System.Drawing.Point(point.X, point.Y + 2)
				};
				array = array2;
				break;
			}
			}
			SkinPainter.FillPolygonWithBrush(a, e, array);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color OffsetColor(System.Drawing.Color a, int b, int c, int e, int f)
		{
			int a2 = (int)a.A;
			int a3 = (int)a.R;
			int a4 = (int)a.G;
			int a5 = (int)a.B;
			if (b + a2 > 255)
			{
				b = 255;
			}
			else
			{
				b = SkinPainter.MaxInt(0, b + a2);
			}
			if (c + a3 > 255)
			{
				c = 255;
			}
			else
			{
				c = SkinPainter.MaxInt(0, c + a3);
			}
			if (e + a4 > 255)
			{
				e = 255;
			}
			else
			{
				e = SkinPainter.MaxInt(0, e + a4);
			}
			if (f + a5 > 255)
			{
				f = 255;
			}
			else
			{
				f = SkinPainter.MaxInt(0, f + a5);
			}
			return SkinPainter.ColorFromArgb(b, c, e, f);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintGradientWithRadius(object a, System.Drawing.Rectangle b, System.Drawing.Color c, System.Drawing.Color e, System.Drawing.Color f, CCWin.SkinClass.RoundStyle g, int h, bool i, bool m, System.Drawing.Drawing2D.LinearGradientMode n)
		{
			SkinPainter.PaintGradientWithDefaultRatio(a, b, c, e, f, g, h, i, m, n);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PaintGradientAtRatio(object a, System.Drawing.Rectangle b, System.Drawing.Color c, System.Drawing.Color e, System.Drawing.Color f, CCWin.SkinClass.RoundStyle g, int h, float i, bool m, bool n, System.Drawing.Drawing2D.LinearGradientMode o)
		{
			SkinPainter.PaintGradientCore(a, b, c, e, f, g, h, i, m, n, o);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color TransparentColor()
		{
			return System.Drawing.Color.Transparent;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color AdjustColor(System.Drawing.Color a, int b, int c, int e, int f)
		{
			return SkinPainter.OffsetColor(a, b, c, e, f);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetColorBlendPositions(object a, object b)
		{
			((System.Drawing.Drawing2D.ColorBlend)a).Positions = (float[])b;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetColorBlendColors(object a, object b)
		{
			((System.Drawing.Drawing2D.ColorBlend)a).Colors = (System.Drawing.Color[])b;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetInterpolationColors(object a, object b)
		{
			((System.Drawing.Drawing2D.LinearGradientBrush)a).InterpolationColors = (System.Drawing.Drawing2D.ColorBlend)b;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CreateRoundedPath(System.Drawing.Rectangle rect, int radius, CCWin.SkinClass.RoundStyle style, bool correction)
		{
			return CCWin.SkinClass.GraphicsPathHelper.CreatePath(rect, radius, style, correction);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillPathWithBrush(object a, object b, object c)
		{
			((System.Drawing.Graphics)a).FillPath((System.Drawing.Brush)b, (System.Drawing.Drawing2D.GraphicsPath)c);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object a)
		{
			((System.IDisposable)a).Dispose();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.RectangleF ToRectangleF(System.Drawing.Rectangle a)
		{
			return a;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawGlassEffect(object a, System.Drawing.RectangleF glassRect, int alphaCenter, int alphaSurround)
		{
			CCWin.SkinControl.ControlPaintEx.DrawGlass((System.Drawing.Graphics)a, glassRect, alphaCenter, alphaSurround);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.Drawing.Color ColorFromArgb(int a, int b, int c, int e)
		{
			return System.Drawing.Color.FromArgb(a, b, c, e);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawOutlinePath(object a, object b, object c)
		{
			((System.Drawing.Graphics)a).DrawPath((System.Drawing.Pen)b, (System.Drawing.Drawing2D.GraphicsPath)c);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillRectangleWithBrush(object a, object b, System.Drawing.Rectangle c)
		{
			((System.Drawing.Graphics)a).FillRectangle((System.Drawing.Brush)b, c);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void DrawRectangleOutline(object a, object b, System.Drawing.Rectangle c)
		{
			((System.Drawing.Graphics)a).DrawRectangle((System.Drawing.Pen)b, c);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void FillPolygonWithBrush(object a, object b, object c)
		{
			((System.Drawing.Graphics)a).FillPolygon((System.Drawing.Brush)b, (System.Drawing.Point[])c);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static int MaxInt(int a, int b)
		{
			return System.Math.Max(a, b);
		}
	}
}

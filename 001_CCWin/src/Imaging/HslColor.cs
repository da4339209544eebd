/*
 * Holds a color as hue, saturation and luminance, clamping each value as it is set. Text output
 * fills a resource format string with the three stored values.
 */
using System;

namespace CCWin.Imaging
{
	public class HslColor
	{
		private int hue;

		private double saturation;

		private double luminance;

		public int Hue
		{
			get
			{
				return hue;
			}
			set
			{
				// Negative hues become 0, and values above 360 wrap, so 725 becomes 5, while 360
				// itself is kept.
				if (value >= 0)
				{
					if (value > 360)
					{
						hue = value % 360;
					}
					else
					{
						hue = value;
					}
					return;
				}
				hue = 0;
			}
		}

		public double Saturation
		{
			get
			{
				return saturation;
			}
			set
			{
				// Values below 0 become 0, and values above 1 are capped at 1 by LimitValue rather
				// than wrapped.
				if (!(value < 0.0))
				{
					saturation = LimitValue(value, 1.0);
				}
				else
				{
					saturation = 0.0;
				}
			}
		}

		public double Luminance
		{
			get
			{
				return luminance;
			}
			set
			{
				if (!(value < 0.0))
				{
					luminance = LimitValue(value, 1.0);
				}
				else
				{
					luminance = 0.0;
				}
			}
		}

		public HslColor()
		{
		}

		public HslColor(int hue, double saturation, double luminance)
		{
			// Assigning through the properties applies the same clamping as the setters.
			Hue = hue;
			Saturation = saturation;
			Luminance = luminance;
		}

		public override string ToString()
		{
			return (string)FormatString(GetResourceString(2758), hue, saturation, luminance);
		}

		internal static double LimitValue(double value, double max)
		{
			return Math.Min(value, max);
		}

		internal static object GetResourceString(int id)
		{
			return Localization.ResourceLookup.GetString(id);
		}

		internal static object FormatString(object format, object arg0, object arg1, object arg2)
		{
			return string.Format((string)format, arg0, arg1, arg2);
		}
	}
}

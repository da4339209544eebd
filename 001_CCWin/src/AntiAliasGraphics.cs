/*
 * Turns on anti-aliased smoothing for a Graphics object for the span of a using block, then puts
 * back its previous mode.
 */
using System;

namespace CCWin
{
	public class AntiAliasGraphics : IDisposable
	{
		private System.Drawing.Drawing2D.SmoothingMode _smoothingMode;

		private System.Drawing.Graphics _graphics;

		public AntiAliasGraphics(System.Drawing.Graphics graphics)
		{
			this._graphics = graphics;
			// Read before the overwrite below, so that Dispose restores the caller's mode instead
			// of AntiAlias.
			this._smoothingMode = graphics.SmoothingMode;
			graphics.SmoothingMode = (System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
		}

		public void Dispose()
		{
			_graphics.SmoothingMode = (_smoothingMode);
		}
	}
}

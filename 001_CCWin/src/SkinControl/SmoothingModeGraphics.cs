using System;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace CCWin.SkinControl
{
	/// <summary>
	/// <I>留著，萬一以後用得上呢</I>
	/// 透過 SmoothingModeGraphics 讓你能容易的設定 Graphics 有沒有要使用 Anti-Aliasing 技術，
	/// 讓您的繪圖更為漂亮
	/// </summary>
	/// <example> 
	/// 如何使用 SmoothingModeGraphics？請看以下的範例：
	/// <code>  
	/// using(new SmoothingModeGraphics(e.Graphics))
	/// {
	/// 		e.Graphics.DrawString( "SmoothingModeGraphics", this.Font , new SolidBrush( Color.Gray ) , 25 , 25 );
	/// 		e.Graphics.DrawString( "SmoothingModeGraphics", this.Font , new SolidBrush( Color.Black )  , 23 , 23 );
	/// }
	/// this.DrawString( "不使用 SmoothingModeGraphics", this.Font , new SolidBrush( Color.Black )  , 23 , 100 );
	/// </code>
	/// </example> 
	public class SmoothingModeGraphics : IDisposable
	{
		private SmoothingMode originalSmoothingMode;
		private Graphics graphics;
                
		/// <summary>
		/// 設定使用 Anti-Aliasing
		/// </summary>
		/// <param name="graphics">Graphics 實例</param>
		public SmoothingModeGraphics(Graphics graphics) : this( graphics , SmoothingMode.AntiAlias )
		{
                        
		}
                
		/// <summary>
		/// 設定使用 Anti-Aliasing
		/// </summary>
		/// <param name="graphics">Graphics 實例</param>
		/// <param name="newMode">指定特定的 SmoothingMode</param>
		public SmoothingModeGraphics(Graphics graphics , SmoothingMode newMode)
		{
			originalSmoothingMode = graphics.SmoothingMode;
			this.graphics = graphics;
			graphics.SmoothingMode = newMode;
		}

                #region IDisposable 成員

                public void Dispose()
                {
                        graphics.SmoothingMode = originalSmoothingMode;
                }

                #endregion
                
        }
}

/*
 * Serializable screen rectangle and millisecond interval settings, with fixed defaults assigned in
 * the constructor.
 */
namespace M_Model
{
	using System;

	[Serializable]
	public class M_OCRRecognize
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public int MillSecond { get; set; }

		public M_OCRRecognize()
		{
			//默认设置
			this.X = 24;
			this.Y = 861;
			this.Width = 119;
			this.Height = 71;
			this.MillSecond = 1000;
		}

	}
}

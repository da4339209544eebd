using System;
using System.Text;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace OcrInterop
{
	class OcrEngine
	{
		[DllImport("opencv_lite340.dll", EntryPoint = "ocrInit", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool OcrInit(Byte[] dst_path, Byte[] dict_path);

		[DllImport("opencv_lite340.dll", EntryPoint = "ocrPredict", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		private extern static int OcrPredict(Byte[] imgPath, int orientation, Byte[] Boxes, int maxCount);

		static bool inited = false;
        private static IntPtr modelHandle = IntPtr.Zero;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool InitializeModel()
		{
			byte[] bytes = Encoding.UTF8.GetBytes(Global.PERSONtX1FYHh4U + "\0");
			byte[] array = Encoding.UTF8.GetBytes(Global.IS + "\0");
			inited = OcrInit(bytes, array);
			return inited;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int Predict(object imgPath, int orientation, object Boxes, int maxCount)
		{
			if (!inited)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(Global.PERSONtX1FYHh4U + "\0");
				byte[] array = Encoding.UTF8.GetBytes(Global.IS + "\0");
				inited = OcrInit(bytes, array);
			}
			return OcrPredict((Byte[])imgPath, orientation, (Byte[])Boxes, maxCount);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Reset()
		{
			inited = false;
		}
   }
}

/*
 * Calls two native OCR entry points: one loads a model and dictionary from the paths in Global,
 * the other takes an image buffer and a caller-supplied result buffer. A static flag records
 * whether the last initialisation succeeded, so Predict initialises only when needed and Reset
 * forces the next Predict to initialise again.
 */
using System;
using System.Text;

using System.Runtime.InteropServices;
namespace OcrInterop
{
	class OcrEngine
	{
		[DllImport("opencv_lite340.dll", EntryPoint = "ocrInit", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		private static extern bool OcrInit(Byte[] modelPath, Byte[] dictPath);

		[DllImport("opencv_lite340.dll", EntryPoint = "ocrPredict", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
		private extern static int OcrPredict(Byte[] image, int length, Byte[] result, int resultSize);

		static bool inited = false;
        private static IntPtr modelHandle = IntPtr.Zero;

		public static bool InitializeModel()
		{
			// Paths are passed as NUL-terminated UTF-8 byte arrays, so the native side receives C
			// strings.
			byte[] modelPath = Encoding.UTF8.GetBytes(Global.ModelPath + "\0");
			byte[] dictPath = Encoding.UTF8.GetBytes(Global.DictPath + "\0");
			inited = OcrInit(modelPath, dictPath);
			return inited;
		}

		public static int Predict(byte[] image, int length, byte[] result, int resultSize)
		{
			if (!inited)
			{
				byte[] modelPath = Encoding.UTF8.GetBytes(Global.ModelPath + "\0");
				byte[] dictPath = Encoding.UTF8.GetBytes(Global.DictPath + "\0");
				inited = OcrInit(modelPath, dictPath);
			}
			return OcrPredict(image, length, result, resultSize);
		}

		public static void Reset()
		{
			inited = false;
		}
   }
}

using System;
using System.IO;

namespace OcrInterop
{
	/// <summary>
	/// 交给 OCR 引擎 ocrInit 的两个路径：模型和字典（这里是替身引擎 stubs/ocr 的文件，构建时放在程序目录的 ocr 下）
	/// </summary>
	static class Global
	{
		public static string PERSONtX1FYHh4U = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ocr", "eng.traineddata");
		public static string IS = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ocr", "dict.txt");
	}
}

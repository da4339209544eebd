using System;
using System.IO;

namespace OcrInterop
{
	/// <summary>
	/// 交给 OCR 引擎 ocrInit 的两个路径：模型和字典（这里是替身引擎 stubs/ocr 的文件，构建时放在程序目录的 ocr 下）
	/// </summary>
	static class Global
	{
		public static string ModelPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ocr", "eng.traineddata");
		public static string DictPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ocr", "dict.txt");
	}
}

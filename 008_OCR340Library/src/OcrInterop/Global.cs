namespace OcrInterop
{
	/// <summary>
	/// 交给 OCR 引擎 ocrInit 的两个路径：模型和字典
	/// </summary>
	static class Global
	{
		public static string PERSONtX1FYHh4U = string.Empty;
		public static string IS = string.Empty;
	}
}

using System;
using System.IO;
using System.Text;
using OCR340Library;

using System.Runtime.CompilerServices;
namespace OCR340Library
{
	public class LogFile
	{
		public static string ApplicationStartPath = AppDomain.CurrentDomain.BaseDirectory;
		private static object syncRoot = new object();
		/// <summary>
		/// 写入日志文件
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteLog(string strError, Exception ex)
		{
			try
			{
				lock (syncRoot)
				{
					string text2 = DateTime.Now.ToString("yyyy-MM-dd");
					string path = Path.Combine(ApplicationStartPath, "log");
					if (!Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}
					string path2 = Path.Combine(path, text2 + ".txt");
					if (!File.Exists(path2))
					{
						File.Create(path2).Dispose();
					}
					using (FileStream fileStream = new FileStream(path2, FileMode.Append, FileAccess.Write))
					{
						string text = DateTime.Now.ToString("G") + "\t" + strError;
						if (ex != null)
						{
							text = string.Concat(new string[8]
							{
								text,
								Environment.NewLine,
								"Message:",
								ex.Message,
								Environment.NewLine,
								"StackTrace:",
								Environment.NewLine,
								ex.StackTrace
							});
						}
						text = text + Environment.NewLine;
						text = text + Environment.NewLine;
						byte[] obj = Encoding.UTF8.GetBytes(text);
						fileStream.Write(obj, 0, obj.Length);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// 写入日志文件
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteLog(string strError)
		{
			LogFile.WriteLog(strError, null);
		}
	}
}

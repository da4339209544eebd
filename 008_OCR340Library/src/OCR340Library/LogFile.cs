/*
 * Appends timestamped messages to one UTF-8 text file per day in a log folder under the
 * application base directory, optionally adding an exception's message and stack trace. A shared
 * lock serialises writers, and any error while writing is swallowed.
 */
using System;
using System.IO;
using System.Text;

namespace OCR340Library
{
	public class LogFile
	{
		public static string ApplicationStartPath = AppDomain.CurrentDomain.BaseDirectory;
		private static object syncRoot = new object();
		/// <summary>
		/// 写入日志文件
		/// </summary>
		public static void WriteLog(string strError, Exception ex)
		{
			try
			{
				// The lock stops callers in this process from opening or appending to the same
				// file at once.
				lock (syncRoot)
				{
					string date = DateTime.Now.ToString("yyyy-MM-dd");
					string logDirectory = Path.Combine(ApplicationStartPath, "log");
					if (!Directory.Exists(logDirectory))
					{
						Directory.CreateDirectory(logDirectory);
					}
					// The file name is the current date in yyyy-MM-dd form plus .txt, so a new
					// file starts each day.
					string logFilePath = Path.Combine(logDirectory, date + ".txt");
					if (!File.Exists(logFilePath))
					{
						File.Create(logFilePath).Dispose();
					}
					using (FileStream fileStream = new FileStream(logFilePath, FileMode.Append, FileAccess.Write))
					{
						string text = DateTime.Now.ToString("G") + "\t" + strError;
						if (ex != null)
						{
							// Exception details follow the message on separate lines, with the
							// stack trace starting on its own line.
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
						// Two line breaks leave a blank line between entries.
						text = text + Environment.NewLine;
						text = text + Environment.NewLine;
						byte[] bytes = Encoding.UTF8.GetBytes(text);
						fileStream.Write(bytes, 0, bytes.Length);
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
		public static void WriteLog(string strError)
		{
			LogFile.WriteLog(strError, null);
		}
	}
}

/*
 * Each level method prefixes the message with a bracketed level tag and passes it, with the
 * optional exception, to LogFile.WriteLog. The four methods differ only in the tag.
 */
using System;
using OCR340Library;

namespace LogFileHelper
{
    /// <summary>
    /// 日志：按级别写入 OCR340Library.LogFile 的日志文件
    /// </summary>
    public static class LoggerManagerHelp
    {
        public static void AddInfo(string message, Exception ex = null)
        {
            LogFile.WriteLog("[INFO] " + message, ex);
        }

        public static void AddWarn(string message, Exception ex = null)
        {
            LogFile.WriteLog("[WARN] " + message, ex);
        }

        public static void AddError(string message, Exception ex = null)
        {
            LogFile.WriteLog("[ERROR] " + message, ex);
        }

        public static void AddFatal(string message, Exception ex = null)
        {
            LogFile.WriteLog("[FATAL] " + message, ex);
        }
    }
}

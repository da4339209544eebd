/*
 * Writes text to a batch file using Encoding.Default, replacing any existing content. Any
 * exception is logged with the path and reported as false instead of being thrown.
 */
using System;
using System.IO;
using System.Text;

namespace CommonHelper
{
    /// <summary>
    /// 批处理文件帮助类
    /// </summary>
    public static class cmdHelper
    {
        /// <summary>
        /// 把命令写入批处理文件，成功返回 true
        /// </summary>
        public static bool WriteCMDContent(string content, string path)
        {
            try
            {
                File.WriteAllText(path, content, Encoding.Default);
                return true;
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddError("写入批处理文件失败：" + path, ex);
                return false;
            }
        }
    }
}

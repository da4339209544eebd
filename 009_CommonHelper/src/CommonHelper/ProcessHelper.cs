/*
 * Offers two process helpers: checking by name whether any process is running, and running a
 * program hidden while blocking until it exits, with the exit code treated as the result.
 */
using System.Diagnostics;

namespace CommonHelper
{
    /// <summary>
    /// 进程帮助类
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// 指定名称(不含扩展名)的进程是否在运行
        /// </summary>
        public static bool ProcessIsExist(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            foreach (Process item in processes)
                item.Dispose();
            return processes.Length > 0;
        }

        /// <summary>
        /// 隐藏启动程序并等待其退出，返回是否正常退出
        /// </summary>
        public static bool StartProcessWaitForExit(string fileName, string arguments)
        {
            using (Process process = new Process())
            {
                process.StartInfo = new ProcessStartInfo(fileName, arguments);
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // CreateNoWindow takes effect only when UseShellExecute is false.
                process.StartInfo.UseShellExecute = false;
                process.Start();
                // This blocks the calling thread with no timeout, so a program that never exits
                // hangs the caller.
                process.WaitForExit();
                // Only exit code 0 counts as success.
                return process.ExitCode == 0;
            }
        }
    }
}

/*
 * Single-instance launcher that starts an executable from the newest version subfolder next to it.
 * Main reads an optional silent switch and holds a global named mutex, returning early if another
 * instance owns it. It relaunches itself with the runas verb when the user is not an
 * administrator. Otherwise it sorts the version folders newest first, asks GetStartExe for an
 * executable in each folder, falls back to its own folder, and starts what it finds, passing the
 * silent switch on. Any exception is written to an error text file next to the launcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using CommonHelper.SingleClass;

namespace Launcher
{
    /// <summary>
    /// 启动器：启动最新版本文件夹中的主程序
    /// </summary>
    static class AppLauncher
    {
        /// <summary>
        /// 应用的主入口点。
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Boolean isSlient = false;

            if (args.Length > 0)
            {
                // Only the first argument is checked, as a substring in lower case, so "/SLIENT"
                // and "-x/slient" both turn on silent mode.
                if (args[0].ToLower().Contains("/slient"))
                {
                    isSlient = true;
                }
            }

            #region 防止重复启动
            try
            {
                Boolean createNew;
                // The mutex is requested with initial ownership. createNew is false when another
                // process already created it, and this instance then returns. The Global\\ prefix
                // makes the name visible across sessions.
                Mutex mutex = new Mutex(true, "Global\\Internal.dll_A05CDDD7-C85A-431A-BFF7-8DA248BF36E8", out createNew);
                if (!createNew)
                {
                    return;
                }
            #endregion


                if (NeedsElevation())
                {
                    // Starts this launcher again with the runas verb, which asks Windows for
                    // elevation, keeping the same silent flag. This instance then reaches the end
                    // of Main.
                    StartProcess(Application.ExecutablePath, isSlient, "runas");
                }
                else
                {
                    string fileName = string.Empty;
                    if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                    {
                        /////列出启动程序的所有版本文件夹
                        List<string> list = UtilitySingle.GetRevisionList(Application.StartupPath);
                        /////进行版本排序，倒排序
                        for (int x = 0; x < list.Count; x++)
                        {
                            for (int y = x + 1; y < list.Count; y++)
                            {
                                if (UtilitySingle.CompareVersion(list[y], list[x]))
                                {
                                    string st = list[x];
                                    list[x] = list[y];
                                    list[y] = st;
                                }
                            }
                        }
                        /////从最新的开始查找可执行文件，如果找到就启动
                        foreach (string item in list)
                            if (UtilitySingle.GetStartExe(ref fileName, Path.Combine(Application.StartupPath, item))) // 得到启动程序路径
                                break;
                    }
                    if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                    {
                        // Fallback to the launcher's own folder when no version folder produced an
                        // executable.
                        UtilitySingle.GetStartExe(ref fileName, Application.StartupPath); // 得到启动程序路径
                    }
                    if (string.IsNullOrWhiteSpace(fileName) || !File.Exists(fileName))
                    {
                        // When no executable is found, the launcher exits quietly and writes no
                        // error file.
                        return;
                    }

                    StartProcess(fileName, isSlient);
                    // Keeps this process, and so the mutex, alive for three seconds after the
                    // start. A second launcher started in that time exits at the mutex check.
                    Thread.Sleep(3000);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Saves the message and stack trace, replacing any earlier file. If writing
                    // fails, the empty catch swallows that error too.
                    File.WriteAllText(Path.Combine(Application.StartupPath, "Internal.dll.error.txt"), ex.Message + "\r\n" + ex.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 检查当前用户是否需要以管理员身份重新启动(Vista及以上系统且当前不是管理员)
        /// </summary>
        /// <returns></returns>
        public static bool NeedsElevation()
        {
            WindowsIdentity identity = null;
            // Elevation is considered only on NT-family systems with major version 6 or later; on
            // any other system the method returns false.
            bool isVistaOrLater = Environment.OSVersion.Platform == PlatformID.Win32NT ? Environment.OSVersion.Version.Major >= 6 : false;
            if (isVistaOrLater)
            {
                identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // IsInRole checks the current token, so an administrator running without elevation
                // under UAC is not in the role and causes a relaunch.
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 启动进程
        /// </summary>
        /// <param name="path"></param>
        /// <param name="isSlient"></param>
        public static void StartProcess(string path, Boolean isSlient, string verb = "")
        {
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.FileName = path;
            if (isSlient)
            {
                // The flag is passed in upper case, and Main's lower-case check still recognises
                // it.
                psi.Arguments = "/SLIENT";
            }
            // An empty verb starts the file normally, while "runas" asks the shell to run it
            // elevated.
            psi.Verb = verb;
            Process.Start(psi);
        }


    }
}

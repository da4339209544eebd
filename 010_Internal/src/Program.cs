/*
 * Serves as the entry point. It records the executable path and the AppData folder in
 * GlobalStatic, loads configuration, then runs FrmMain on an STA thread. A configuration failure
 * is logged, and startup continues with whatever defaults GlobalStatic holds.
 */
using System;
using System.Windows.Forms;
using GlobalParams;
using LogFileHelper;

namespace Internal
{
    /// <summary>
    /// 主程序(由启动器启动，参数 /SLIENT 表示静默启动)
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用的主入口点。
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            GlobalStatic.AppStartFile = Application.ExecutablePath;
            GlobalStatic.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            try
            {
                // The paths above are assigned before configuration is loaded.
                ConfigInfo.InitalParm();
            }
            catch (Exception ex)
            {
                //读取配置失败时使用默认配置
                LoggerManagerHelp.AddError("读取配置失败", ex);
            }
            // SetCompatibleTextRenderingDefault throws if any window has already been created, so
            // both calls come before FrmMain is constructed.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmMain());
        }
    }
}

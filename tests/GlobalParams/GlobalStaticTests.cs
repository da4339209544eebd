/*
 * Each scenario is a static method run by Start. Start passes a temporary directory in as the
 * domain data item "dir" and returns the '|'-joined values that Result stores under "result".
 * Scenarios cover the built-in defaults, settings loads and saves that throw ArgumentException
 * while defaults remain, a settings read made while the file is still loading, paths derived from
 * AppStartFile and AppData, and a refund ticket set written in one domain and read in a later one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GlobalParams;
using M_Model;
using Xunit;

namespace Tests.GlobalParams
{
    // Each job runs in a fresh AppDomain: GlobalStatic starts from its type initializer, as at a program start, and other tests' settings don't reach it.
    public class GlobalStaticTests
    {
        /// <summary>
        /// Dir is the value Start put in this domain. ReadDefaults is started with null, so Dir is
        /// null there.
        /// </summary>
        static string Dir { get { return (string)AppDomain.CurrentDomain.GetData("dir"); } }

        /// <summary>
        /// The new domain reuses the current setup information so it can load the same assemblies.
        /// The finally block unloads it even when the job throws, which discards all static state
        /// it built. If the job never calls Result, the return value is null.
        /// </summary>
        static string Start(CrossAppDomainDelegate job, string dir)
        {
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("dir", dir);
                domain.DoCallBack(job);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Each value is joined by its ToString form. Booleans become "True" or "False", so
        /// ReadDefaults' eight values produce the expected string.
        /// </summary>
        static void Result(object value)
        {
            AppDomain.CurrentDomain.SetData("result", string.Join("|", (object[])value));
        }

        static string NewDir()
        {
            // The "N" Guid format gives 32 hex digits with no hyphens, so every call gets its own
            // empty folder and no run sees another's settings.
            string dir = Path.Combine(Path.GetTempPath(), "gp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static void ReadDefaults()
        {
            // The last entry is True only when the eighth item of FileMapCenter equals
            // string.Empty.
            Result(new object[] { GlobalStatic.PrinterPort, GlobalStatic.PrinterEncodeing.WebName, GlobalStatic.KeysReceiveMoeny.Key, GlobalStatic.KeysReceiveMoeny.Cmd,
                GlobalStatic.KeyCloseForm.KeyModifier, GlobalStatic.FormTimeRead, GlobalStatic.IsFirstLogin, GlobalStatic.FileMapCenter[7] == string.Empty });
        }

        [Fact]
        public void InitialisesWithDefaultsAlthoughHiddenNamesAreEmpty()
        {
            Assert.Equal("9100|gb2312|F1|收银台|Alt|1000|True|True", Start(ReadDefaults, null));
        }

        static void LoadSettings()
        {
            GlobalStatic.AppStartFile = Path.Combine(Dir, "Internal.dll.exe");
            GlobalStatic.AppData = Dir;
            // Record.Exception catches without failing the job. The expected result shows that
            // both the load and the property save throw ArgumentException, while PrinterPort stays
            // 9100 and the receive-money key stays F1.
            Exception load = Record.Exception(() => ConfigInfo.InitalParm());
            Exception save = Record.Exception(() => GlobalStatic.PrinterPort = 9200);
            Result(new object[] { load.GetType().Name, save.GetType().Name, GlobalStatic.PrinterPort, GlobalStatic.KeysReceiveMoeny.Key });
        }

        [Fact]
        public void SettingsFileFailsOnHiddenNamesAndDefaultsStay()
        {
            Assert.Equal("ArgumentException|ArgumentException|9100|F1", Start(LoadSettings, NewDir()));
        }

        static void ReadWhileLoading()
        {
            string file = Path.Combine(Dir, "setup.xml");
            // A FIFO blocks anyone opening it for reading until a writer opens it. This keeps the
            // loader thread stuck inside the settings load.
            Process.Start("mkfifo", file).WaitForExit();
            // The private static configFilePath field is pointed at the FIFO so that ConfigInfo
            // loads from it.
            typeof(ConfigInfo).GetField("configFilePath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, file);
            Thread loader = new Thread(() => ConfigInfo.GetAllSetUpIni.ToString());
            loader.Start();
            // These sleeps are timing-based. They let the loader block first and then let the
            // reader call GetSetUpIni while the load is unfinished, so "1" can only come back if
            // the reader waits for the load.
            Thread.Sleep(500);
            string read = null;
            Thread reader = new Thread(() => read = ConfigInfo.GetSetUpIni("a"));
            reader.Start();
            Thread.Sleep(200);
            // The shell redirect opens the FIFO for writing. This releases the loader with a
            // one-element XML document.
            Process.Start("sh", "-c \"echo '<a>1</a>' > " + file + "\"").WaitForExit();
            loader.Join();
            reader.Join();
            Result(new object[] { read });
        }

        [Fact]
        public void SettingsReadWhileTheFileLoadsWaitForIt()
        {
            Assert.Equal("1", Start(ReadWhileLoading, NewDir()));
        }

        static void ReadPaths()
        {
            GlobalStatic.AppStartFile = Path.Combine(Dir, "Internal.dll.exe");
            GlobalStatic.AppData = Path.Combine(Dir, "data");
            // The test creates only Dir, yet AppDataWelbeno is expected to exist after it is read.
            // DataSavePath is expected to lie under AppData.
            Result(new object[] { GlobalStatic.AppStartPath == Dir, Directory.Exists(GlobalStatic.AppDataWelbeno), ConfigInfo.DataSavePath.StartsWith(GlobalStatic.AppData) });
        }

        [Fact]
        public void PathsFollowStartFileAndAppData()
        {
            Assert.Equal("True|True|True", Start(ReadPaths, NewDir()));
        }

        static void SaveRefundSet()
        {
            GlobalStatic.AppData = Dir;
            M_TicketSet set = new M_TicketSet { PrinterShopName = "一号店", OverContent = "谢谢惠顾" };
            set.PayTicketSetArray.Add(new M_PayTicketSetItem { Name = "微信", Checked = false });
            GlobalStatic.RefundMoenySet = set;
        }

        static void ReadRefundSet()
        {
            GlobalStatic.AppData = Dir;
            M_TicketSet set = GlobalStatic.RefundMoenySet;
            Result(new object[] { set.PrinterShopName, set.OverContent, set.PayTicketSetArray[0].Name, set.PayTicketSetArray[0].Checked });
        }

        [Fact]
        public void RefundTicketSetIsReadAtNextStart()
        {
            string dir = NewDir();
            // The first domain is unloaded before the second starts. The values read back
            // therefore come from what was written under dir, not from memory.
            Start(SaveRefundSet, dir);
            Assert.Equal("一号店|谢谢惠顾|微信|False", Start(ReadRefundSet, dir));
        }
    }
}

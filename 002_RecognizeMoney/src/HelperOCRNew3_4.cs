/*
 * Keeps an external OCR.exe process running and turns the text it shows into recognition events.
 * StartService starts two threads that share the _thStop flag. One relaunches OCR.exe from the 4.4
 * folder whenever no process of that name exists. The other reads the first child window of the
 * window titled 选择检测窗口 every GlobalStatic.OCRMillSecond milliseconds, converts its text to a
 * decimal and passes it to the subscribed handlers. StopService sets the flag, aborts both threads
 * and kills every process named OCR, and subscribers are kept in _handle through a lock-free
 * compare-and-swap.
 */
using GlobalParams;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CommonHelper;
using LogFileHelper;

namespace RecognizeMoney
{
    #region OCR 截图识别 Main服务
    public class HelperOCRNew3_4 : IMoney
    {
        #region 启动服务
        /// <summary>
        /// Set by StopService, and by the launcher when OCR.exe is missing; both threads check it
        /// once per loop and exit.
        /// </summary>
        private bool _thStop = false;
        /// <summary>
        /// Only decides whether StopService waits before aborting the threads.
        /// </summary>
        private bool _thStarted = false;
        private Thread _thClient;
        private Thread _thReadWindow;

        public void StartService()
        {
            int StartTime = Environment.TickCount;
            _thStarted = true;
            _thStop = false;
            SetBaseDirectory();

            _thReadWindow = new Thread(() => 
            {
                while (true)
                {
                    if (_thStop) return;
                    // The int subtraction wraps in the default unchecked context, so the interval
                    // stays correct when TickCount rolls over; with OCRMillSecond 200, a read
                    // happens about every 200 ms, with 2 ms sleeps in between.
                    if (Environment.TickCount - StartTime < GlobalStatic.OCRMillSecond)
                    {
                        Thread.Sleep(2);
                        continue;
                    }
                    StartTime = Environment.TickCount;
                    // With no subscribers the window is not read, but the interval timer has
                    // already been restarted.
                    if (_handle == null) continue;
                    try
                    {
                        IntPtr ocrWindow = WinAPI.FindWindow(null, "选择检测窗口");
                        if (ocrWindow != IntPtr.Zero)
                        {
                            List<IntPtr> childHwds = WinAPI.EnumChildWindows(ocrWindow);
                            if (childHwds != null && childHwds.Count > 0)
                            {
                                // Only the first enumerated child is read, and blank text is
                                // skipped so no event fires for an empty field.
                                string strTxt = WinAPI.GetWindowText(childHwds[0]);
                                if (!string.IsNullOrWhiteSpace(strTxt))
                                {
                                    // Handlers get the parsed amount and this instance; an
                                    // exception from the lookup, the parsing or a handler is
                                    // caught and polling goes on.
                                    _handle.Invoke(CommonHelper.Exetension.ToDecimal(strTxt), this);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            });
            _thReadWindow.Priority = ThreadPriority.Highest;
            _thReadWindow.Start();

            _thClient = new Thread(this.ThreadWork_Start);
            _thClient.Priority = ThreadPriority.Highest;
            _thClient.Start();
            return;
        }

        static void SetBaseDirectory()
        {
            string defaultDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.SetCurrentDirectory(defaultDirectory);
        }


        public void StopService()
        {
            _thStop = true;
            if (_thStarted)
            {
                // Gives both loops a moment to see _thStop and leave on their own before Abort.
                Thread.Sleep(100);
            }
            try
            {
                if (_thClient != null) { _thClient.Abort(); _thClient = null; }
                if (_thReadWindow != null) { _thReadWindow.Abort(); _thReadWindow = null; }


                Process[] processes = Process.GetProcesses();
                foreach (var item in processes)
                {
                    // Matches by name across all processes, so any process called OCR is killed,
                    // not just the one started here; each Process object is disposed either way.
                    if (item.StartInfo != null && item.ProcessName == "OCR")
                    {
                        try
                        {
                            item.Kill();
                        }
                        catch
                        {
                        }
                    }
                    item.Dispose();
                }
            }
            catch
            {
            }
        }


        private void ThreadWork_Start()
        {
            FileInfo fi = new FileInfo(GlobalStatic.AppStartPath + @"/4.4/OCR.exe");
            while (true)
            {
                if (_thStop) break;

                bool bExists = fi.Exists;//判断OCR.exe文件是否存在
                if (!bExists)
                {
                    // Because both threads share the flag, a missing executable also ends the
                    // window reader.
                    _thStop = true;
                    LoggerManagerHelp.AddInfo("OCR.exe 文件不存在");
                    return;
                }

                #region 轮训机制,启动守护进程
                // Checks by file name without extension; while it runs, it re-checks every 500 ms.
                if (ProcessHelper.ProcessIsExist(Path.GetFileNameWithoutExtension(fi.FullName)))//表示程序仍在运行
                {
                    Thread.Sleep(500);
                    continue;
                }
                #endregion

                ////初始化调用函数//////////////////////////////////
                Process process = new Process();

                process.StartInfo = new ProcessStartInfo();
                process.StartInfo.FileName = fi.FullName;
                process.StartInfo.WorkingDirectory = fi.DirectoryName;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = false;
                process.Start();

                // The Process object is not kept; the 5 s wait lets the new process appear before
                // the next existence check.
                Thread.Sleep(5000);
            }

        }

        #endregion

        #region 停止服务

        /// <summary>
        /// Needs no work here and always reports success; FindText likewise returns an empty list.
        /// </summary>
        public bool SaveConfig(object _selected)
        {
            return true;
        }

        public bool FindText(object _obj, out List<object> list)
        {
            list = new List<object>();
            return true;
        }
        #endregion

        #region 识别通知操作
        private RecognizeHandle _handle;
        public event RecognizeHandle RecognizeEvent
        {
            add
            {
                RecognizeHandle initialHandle = _handle;
                RecognizeHandle newHandle, combinedHandle;
                do
                {
                    // Combines with the snapshot and publishes only if _handle still equals it,
                    // otherwise retries with the newer value so concurrent subscriptions are not
                    // lost.
                    combinedHandle = (RecognizeHandle)Delegate.Combine(initialHandle, value);
                    newHandle = System.Threading.Interlocked.CompareExchange(ref _handle, combinedHandle, initialHandle);
                    if (newHandle == initialHandle) break;
                    initialHandle = newHandle;
                } while (true);
            }
            remove
            {
                RecognizeHandle initialHandle = _handle;
                RecognizeHandle newHandle, removedHandle;
                do
                {
                    // Same retry loop for removal; removing a handler that is not subscribed
                    // leaves the list unchanged.
                    removedHandle = (RecognizeHandle)Delegate.Remove(initialHandle, value);
                    newHandle = System.Threading.Interlocked.CompareExchange(ref _handle, removedHandle, initialHandle);
                    if (newHandle == initialHandle) break;
                    initialHandle = newHandle;
                } while (true);
            }
        }

        #endregion
    }
    #endregion

}

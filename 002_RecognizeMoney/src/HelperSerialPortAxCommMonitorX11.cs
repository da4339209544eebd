/*
 * Watches serial traffic through the CommMonitorX ActiveX control and turns received text into a
 * price for subscribers. The constructor creates the control on a hidden host form and wires its
 * OnMonitor event, registering the OCX and retrying once if initialization throws. StartService,
 * or FindAutoLedCom with every port found, starts monitoring. Each data event is decoded as GB2312
 * and then either forwarded as raw text or parsed into a decimal amount. StopService stops
 * monitoring and releases the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.IO.Ports;

using AxCommMonitorX11;

namespace RecognizeMoney
{
    /// <summary>
    /// Implements IMoney, so callers drive it only through StartService, StopService and the two
    /// events.
    /// </summary>
    public class HelperSerialPortAxCommMonitorX11 : IMoney
    {
        /// <summary> 判断串口数据的正则式 </summary>
        private string regexStr;
        /// <summary> 串口 </summary>
        private AxCCommMonitorX serialPort;
        /// <summary> 监控名称 </summary>
        private string PortName;
        /// <summary> 承载串口控件的窗体 </summary>
        private System.Windows.Forms.Control mainForm;
        /// <summary> 是否打开成功 </summary>
        private bool open = false;

        /// <summary>
        /// Holds the result of the last StartMonitor call. It stays false until a connection
        /// attempt succeeds, and StopService does not reset it.
        /// </summary>
        public bool Active { get { return open; } }

        /// <summary> 串口收到数据时显示收到的内容 </summary>
        private OnWriteSerialPortHandleOCX showRetHandle;
        /// <summary> 解析价格 </summary>
        private RecognizeHandle recognizeMoney;

        #region 初始化
        public HelperSerialPortAxCommMonitorX11()
        {
            // Captures a "p" followed by 1 to 3 digits, a dot and exactly 2 decimals in group "p",
            // so "p12.50" yields 12.50 and amounts above 999.99 never match.
            this.regexStr = @"p(?<p>\d{1,3}\.\d{2})";
            this.PortName = "PortMonitor";
            // The form is never shown; it only serves as the parent container the ActiveX control
            // needs before EndInit.
            this.mainForm = new Form();
            this.serialPort = new AxCCommMonitorX();
            // Passing true lets a failed first attempt register the OCX and retry once.
            this.InitSerialPort(true);
            LogFileHelper.LoggerManagerHelp.AddInfo("串口监控对象创建完成");
        }

        /// <summary> 初始化串口控件，失败时注册控件后重试一次 </summary>
        /// <param name="firstTry">是否为第一次初始化</param>
        private void InitSerialPort(bool firstTry = true)
        {
            string cmdPath;
            StringBuilder cmdContent;
            try
            {
                ((ISupportInitialize)this.serialPort).BeginInit();
                this.serialPort.Location = new Point(1, 1);
                this.serialPort.Name = "axCCommMonitorX1";
                this.serialPort.Size = new Size(1, 1);
                // The handler is attached before the control is added and initialized, so the
                // event is wired by the time EndInit runs.
                this.serialPort.OnMonitor += new ICommMonitorXEvents_OnMonitorEventHandler(this.MonitorX_OnMonitor);
                this.mainForm.Controls.Add(this.serialPort);
                this.mainForm.ResumeLayout(false);
                ((ISupportInitialize)this.serialPort).EndInit();
                LogFileHelper.LoggerManagerHelp.AddFatal((firstTry ? "" : "注册控件后") + "串口控件初始化成功");
            }
            catch (Exception ex)
            {
                // The same method logs both attempts; the prefix marks messages from the retry
                // made after registration.
                LogFileHelper.LoggerManagerHelp.AddFatal((firstTry ? "" : "注册控件后") + "串口控件初始化失败，原因：", ex);
                // The retry passes false, so recursion stops after a second attempt even if
                // registration did not help.
                if (firstTry)
                {
                    try
                    {
                        string ocxPath = Path.Combine(GlobalParams.GlobalStatic.AppStartPath, "CommMonitorX11.ocx");
                        cmdPath = Path.Combine(GlobalParams.GlobalStatic.AppStartPath, "RegisterOcx.bat");
                        cmdContent = new StringBuilder();
                        // regsvr32 /s registers the OCX from the application start folder without
                        // showing dialogs. The command goes through a batch file, which runs only
                        // if writing it succeeds.
                        cmdContent.AppendLine("regsvr32 /s \"" + ocxPath + "\"");
                        if (CommonHelper.cmdHelper.WriteCMDContent(cmdContent.ToString(), cmdPath))
                        {
                            // Waits for the batch to finish, so the retry below runs after
                            // registration has completed.
                            CommonHelper.ProcessHelper.StartProcessWaitForExit(cmdPath, "");
                        }
                    }
                    catch (Exception regEx)
                    {
                        // Registration errors are only logged; the retry still runs.
                        LogFileHelper.LoggerManagerHelp.AddFatal("注册串口控件失败，原因：", regEx);
                    }
                    // Unhooks the handler and removes the control before the retry re-adds both.
                    // Otherwise the control would be added twice and every event would reach this
                    // handler twice.
                    this.serialPort.OnMonitor -= new ICommMonitorXEvents_OnMonitorEventHandler(this.MonitorX_OnMonitor);
                    this.mainForm.Controls.Remove(this.serialPort);
                    this.InitSerialPort(false);
                }
            }
        }
        #endregion

        #region 串口信息获取
        /// <summary> 自动查找com口 </summary>
        public void FindAutoLedCom()
        {
            try
            {
                // Port names are joined with semicolons, for example "COM1;COM3", the format
                // StartConnect hands to StartMonitor.
                string comList = "";

                string[] array_com = System.IO.Ports.SerialPort.GetPortNames();

                for (int i = 0; i < array_com.Length; i++)
                {
                    comList += array_com[i] + ";";
                }
                // When no ports exist the string stays empty and no monitoring is attempted.
                if (!string.IsNullOrWhiteSpace(comList))
                {
                    comList = comList.TrimEnd(';');
                    this.StartConnect(comList);
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddWarn("自动查找LED串口失败，失败原因", ex);
            }
        }

        /// <summary> 打开串口 </summary>
        private void StartConnect(string _portList)
        {
            string errorText = "";
            int _code;
            try
            {

                // Monitors the listed ports under the monitor name "PortMonitor". A false return
                // is explained through LastError below.
                this.open = this.serialPort.StartMonitor(this.PortName, _portList, false);

                if (!open)
                {
                    errorText = "错误码：" + this.serialPort.LastError;
                    _code = this.serialPort.LastError;

                    // Only these four codes get a readable message; any other code is logged as
                    // its number alone.
                    if (_code == -255)
                    {
                        errorText += "端口已被打开";
                    }
                    else if (_code == -253)
                    {
                        errorText += "打开端口失败,";
                    }
                    else if (_code == -252)
                    {
                        errorText += "不支持该端口";
                    }
                    else if (_code == -254)
                    {
                        errorText += "监控服务已启动";
                    }
                }

                // Failures are logged and not thrown, so callers learn the outcome only through
                // Active.
                LogFileHelper.LoggerManagerHelp.AddInfo("串口连接是否成功：" + (open ? "成功" : "失败" + errorText));
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("串口打开失败，原因", ex);
            }
        }
        #endregion

        #region 触发显示时调用
        /// <summary> 串口状态触发处理 </summary>
        /// <param name="sender">串口自身的对象</param>
        /// <param name="e">事件</param>
        private void MonitorX_OnMonitor(object sender, AxCommMonitorX11.ICommMonitorXEvents_OnMonitorEvent e)
        {
            byte[] data;
            MatchCollection matches;
            string moneyText;
            decimal money;
            try
            {
                string receivedText = "";
                // Only codes 3 and 4 with a non-empty payload are decoded; for any other event
                // receivedText stays empty.
                if (e.dwSize > 0 && (e.dwCtrlCode == 3 || e.dwCtrlCode == 4))//监控到有数据 且数据长度大于0
                {
                    data = (byte[])e.vtData;
                    LogFileHelper.LoggerManagerHelp.AddInfo("串口接到数据：" + CommonHelper.Exetension.ByteToString(data));
                    if (data != null)
                    {
                        // These two exact byte patterns are dropped before decoding, so they never
                        // reach the display handler or the price parser.
                        if (data.Length == 2 && data[0] == 12 && data[1] == 0) return;
                        if (data.Length == 4 && data[3] == 0 && data[0] == 27 && data[1] == 115 && (data[2] == 50 || data[2] == 2)) return;
                    }
                    receivedText = Encoding.GetEncoding("GB2312").GetString(data);//收到的数据
                }

                // Only code 4 is acted on; a code 3 payload is logged and decoded but then
                // ignored.
                switch (e.dwCtrlCode)
                {
                    case 4:
                        // Any display subscriber takes precedence: it gets the port name and text,
                        // and price parsing is skipped for that event.
                        if (showRetHandle != null)
                        {
                            this.showRetHandle(e.sPortName, receivedText);
                            break;
                        }

                        matches = Regex.Matches(receivedText, this.regexStr);
                        if (matches.Count > 0)
                        {
                            // The last match wins, so "p1.00 p23.45" yields 23.45.
                            moneyText = matches[matches.Count - 1].Groups["p"].Value;
                            // If parsing fails, decimal.MinValue is passed on so subscribers can
                            // tell the failure from a real amount.
                            if (!decimal.TryParse(moneyText, out money))
                                money = decimal.MinValue;
                            if (this.recognizeMoney != null)
                                this.recognizeMoney(money, null);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged here so they do not escape into the control's event
                // dispatch.
                LogFileHelper.LoggerManagerHelp.AddFatal("串口触发事件失败~ 原因：", ex);
            }
        }
        #endregion

        #region 实现接口方法
        public void StartService()
        {
            // Connects to the configured port list instead of every port found, unlike
            // FindAutoLedCom.
            this.StartConnect(GlobalParams.GlobalStatic.LedSerialPortMoney);
        }

        public void StopService()
        {
            try
            {
                if (this.serialPort != null)
                {
                    // Monitoring stops before the control is removed and disposed. Nulling the
                    // field makes a second call skip this block.
                    this.serialPort.StopMonitor();
                    this.mainForm.Controls.Remove(this.serialPort);
                    this.serialPort.Dispose();
                    this.serialPort = null;
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddError("关闭服务失败=》", ex);
            }
        }

        /// <summary> 设置委托事件 串口 </summary>
        public event OnWriteSerialPortHandleOCX OnWriteSerialPortEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // The custom accessors store subscribers in a private field that the event handler
                // reads. Synchronized makes concurrent add and remove calls on one instance run
                // one at a time.
                showRetHandle = (OnWriteSerialPortHandleOCX)Delegate.Combine(showRetHandle, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                showRetHandle = (OnWriteSerialPortHandleOCX)Delegate.Remove(showRetHandle, value);
            }
        }

        /// <summary> 设置委托事件 解析价格 </summary>
        public event RecognizeHandle RecognizeEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // The same pattern applies to price subscribers; they receive the amount with a
                // null second argument.
                recognizeMoney = (RecognizeHandle)Delegate.Combine(recognizeMoney, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                recognizeMoney = (RecognizeHandle)Delegate.Remove(recognizeMoney, value);
            }
        }

        public bool SaveConfig(object _selected)
        {
            // Nothing is saved; it reports success.
            return true;
        }

        public bool FindText(object _obj, out List<object> list)
        {
            // Returns an empty list and true without searching.
            list = new List<object>();
            return true;
        }
        #endregion
    }
}

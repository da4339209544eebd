/*
 * Polls a configured input serial port on a 100 ms timer, drains whatever bytes have arrived, and
 * optionally forwards those raw bytes unchanged to a second output port. It decodes the bytes as
 * text and takes a money amount from the last match of a configured regex's named group "Money",
 * raising RecognizeEvent with it. SaveConfig writes the port names and baud rates to the setup
 * ini, and FindText lists the machine's serial ports for selection. StartService opens the ports
 * and starts the timer, and StopService closes them; the port, portOut, sRegex, timer and _lock
 * fields are shared between these methods and the read handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using GlobalParams;
using LogFileHelper;
using CommonHelper;
using System.Windows.Forms;
using M_Model;
using System.Timers;
using System.Text.RegularExpressions;

namespace RecognizeMoney
{
    public class HelperVirtualSerialPort : IMoney
    {
        /// <summary>
        /// Created by StartService with a 100 ms interval; its Elapsed handler TimeOutEvent does
        /// the polling, and StopService sets it back to null.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// Raised with the parsed amount and this instance only when the last regex match yields a
        /// parsable decimal.
        /// </summary>
        public event RecognizeHandle RecognizeEvent;

        /// <summary>
        /// 查找配置信息
        /// </summary>
        /// <returns></returns>
        public bool FindText(object _obj, out List<object> list)
        {
            // _obj is ignored and the method returns true in every case; the list is empty when no
            // ports exist.
            string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
            {
                list = new List<object>();
                list.AddRange(portNames);
            }
            return true;
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        /// <returns></returns>
        public bool SaveConfig(object _selected)
        {
            bool result;
            try
            {
                // Any selection that is not an M_VirtualCom returns false and writes nothing. A
                // null PortIn throws, and the catch logs it and returns false.
                M_Model.M_VirtualCom data = _selected as M_Model.M_VirtualCom;
                if (data != null)
                {
                    ConfigInfo.SetSetUpIni("MoneyRecognizeType", "VirtualSerialPort");
                    ConfigInfo.SetSetUpIni("VirtualPortNameIn", data.PortIn.PortName);
                    ConfigInfo.SetSetUpIni("VirtualPortBaurateIn", data.PortIn.BaudRate.ToString());
                    // Without an output port, the output name and baud are overwritten with empty
                    // strings so earlier output settings do not linger.
                    if (data.PortOut != null)
                    {
                        ConfigInfo.SetSetUpIni("VirtualPortNameOut", data.PortOut.PortName);
                        ConfigInfo.SetSetUpIni("VirtualPortBaurateOut", data.PortOut.BaudRate.ToString());
                    }
                    else
                    {
                        ConfigInfo.SetSetUpIni("VirtualPortNameOut", "");
                        ConfigInfo.SetSetUpIni("VirtualPortBaurateOut", "");
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception exception)
            {
                LoggerManagerHelp.AddFatal("虚拟协议识别钞票机配置保存异常"
 , exception);
                return false;
            }
            return result;
        }
        SerialPort port;
        SerialPort portOut;
        /// <summary>
        /// Holds the pattern whose named group "Money" supplies the amount. While it stays empty,
        /// Regex.Matches finds only empty matches, the missing group's Value is "", and TryParse
        /// fails, so no event is raised.
        /// </summary>
        string sRegex = "";
        /// <summary>
        /// 启动服务
        /// </summary>
        public void StartService()
        {
            try
            {
                // A blank global pattern leaves the previously held pattern in place.
                if (!string.IsNullOrWhiteSpace(GlobalStatic.SerailMoitorSRegex))
                {
                    this.sRegex = GlobalStatic.SerailMoitorSRegex;
                }
                string portName = GlobalStatic.VirtualPortNameIn;
                int baurate = GlobalStatic.VirtualPortBaurateIn;

                // With no input port configured, the method returns before any port or timer is
                // created.
                if (string.IsNullOrWhiteSpace(portName))
                {
                    return;
                }
                //关闭原来的端口
                if (port != null)
                {
                    // The previous instance is closed before reopening because a second SerialPort
                    // cannot open a port name that is still held open.
                    port.Close();
                    port.Dispose();
                    port = null;
                }

                //打开端口
                this.port = new SerialPort();
                //设置参数
                port.PortName = portName;
                port.BaudRate = baurate;
                // Open throws if the port is missing or busy. Control then jumps to the catch, so
                // neither the timer nor the output port is set up.
                port.Open();
                //停止原来的定时器
                if (timer != null)
                {
                    // The old timer is stopped so that two timers never both call TimeOutEvent
                    // after a restart.
                    timer.Stop();
                    timer.Dispose();
                }
                //激活触发
                timer = new System.Timers.Timer(100);
                // Elapsed fires on a thread-pool thread, so ticks can overlap; TimeOutEvent guards
                // against that with _lock.
                timer.Elapsed += new ElapsedEventHandler(TimeOutEvent);
                timer.Start();

                string portName_out = GlobalStatic.VirtualPortNameOut;
                // A baud rate of zero or below falls back to 9600.
                int baurate_out = GlobalStatic.VirtualPortBaurateOut > 0 ? GlobalStatic.VirtualPortBaurateOut : 9600;

                // A blank or "无" output name leaves only receiving and parsing active, with
                // nothing forwarded.
                if (string.IsNullOrWhiteSpace(portName_out))
                {
                    return;
                }
                if (portName_out == "无")
                {
                    return;
                }
                //关闭原来的端口
                if (this.portOut != null)
                {
                    // This mirrors the input port handling: the old handle is released before the
                    // same name is reopened.
                    this.portOut.Close();
                    this.portOut.Dispose();
                    this.portOut = null;
                }

                //打开端口
                this.portOut = new SerialPort();
                portOut.PortName = portName_out;
                portOut.BaudRate = baurate_out;
                portOut.Open();
            }
            catch (Exception exception)
            {
                // The exception is only logged, so a failure here can leave the input port open
                // and the timer running without an output port.
                LoggerManagerHelp.AddFatal("虚拟串口协议设备启动异常", exception);
            }
        }
        /// <summary>
        /// 间隔串口接收数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // This reads the same way as TimeOutEvent, but without the _lock guard or the
            // empty-data return, and it decides on forwarding by portOut being non-null rather
            // than by the "无" setting.
            try
            {
                // The wait is LedSerialPortTimeOut, or 200 ms when that value is zero or below, so
                // a whole packet has arrived before reading and one message is not split.
                int timeOut = GlobalStatic.LedSerialPortTimeOut <= 0 ? 200 : GlobalStatic.LedSerialPortTimeOut;

                //缓冲数据包
                System.Threading.Thread.Sleep(timeOut);
                List<byte> data = new List<byte>();
                byte[] buffer = new byte[1024];
                try
                {
                    while (true)
                    {
                        // Read blocks until at least one byte arrives. After 100 ms with nothing,
                        // it throws TimeoutException, which the empty catch swallows to end the
                        // drain loop.
                        port.ReadTimeout = 100;
                        int length = port.Read(buffer, 0, buffer.Length);
                        if (length > 0)
                        {
                            for (int i = 0; i < length; i++)
                            {
                                data.Add(buffer[i]);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch
                {
                }

                // Encoding.Default is the system code page on .NET Framework. The hex dump keeps
                // the exact bytes in the log even when the text decodes badly.
                string Message = System.Text.Encoding.Default.GetString(data.ToArray());
                LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【接收】：" + System.BitConverter.ToString(data.ToArray()));
                LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【转发】：" + Message);
                try
                {
                    if (portOut != null)
                    {
                        // A closed output port is reopened before each forward. If the reopen
                        // fails, the outer catch logs it and parsing still proceeds.
                        if (!portOut.IsOpen)
                        {
                            portOut.Open();
                        }
                        if (portOut.IsOpen)
                        {
                            LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【转发头】：" + this.portOut.PortName + ";转发值：" + System.BitConverter.ToString(data.ToArray()));
                            portOut.Write(data.ToArray(), 0, data.Count);
                        }
                    }
                }
                catch (Exception exception)
                {
                    LoggerManagerHelp.AddFatal("虚拟协议识别钞票机转发异常", exception);
                }

                decimal money = 0;
                //匹配规则转成金额模式
                var matchs = System.Text.RegularExpressions.Regex.Matches(Message, this.sRegex);
                if (matchs.Count > 0)
                {
                    // Only the last match counts. With a pattern such as M(?<Money>\d+), the
                    // message "M10M20" gives two matches, and the amount raised is 20.
                    var m = matchs[matchs.Count - 1];
                    // A missing group or a non-numeric value makes TryParse return false, and no
                    // event is raised. Parsing uses the current culture.
                    if (decimal.TryParse(m.Groups["Money"].Value, out money))
                    {
                        money.ToString("F0");
                        if (this.RecognizeEvent != null)
                        {
                            this.RecognizeEvent(money, this);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LoggerManagerHelp.AddFatal("虚拟协议识别钞票机串口回调异常", exception);
            }
        }
        /// <summary>
        /// 停止服务
        /// </summary>
        public void StopService()
        {
            // Both ports are closed and cleared. The timer is unsubscribed and stopped, so no
            // further ticks call TimeOutEvent.
            if (port != null)
            {
                port.Close();
            }
            port = null;

            if (portOut != null)
            {
                portOut.Close();
            }
            portOut = null;

            if (timer != null)
            {
                timer.Elapsed -= new ElapsedEventHandler(TimeOutEvent);
                timer.Stop();
            }
            timer = null;
        }

        /// <summary>
        /// The value is 0 when free and 1 while a tick is running. Interlocked.Exchange returns the
        /// prior value, so a tick that sees 1 is dropped. For example, a 200 ms sleep overruns the
        /// 100 ms interval, and the tick at 200 ms is discarded while the first tick is still
        /// running.
        /// </summary>
        private int _lock = 0;
        private void TimeOutEvent(object sender, ElapsedEventArgs e)
        {
            if (System.Threading.Interlocked.Exchange(ref _lock, 1) == 1)
            {
                return;
            }

            try
            {
                int timeOut = GlobalStatic.LedSerialPortTimeOut <= 0 ? 200 : GlobalStatic.LedSerialPortTimeOut;

                //缓冲数据包
                System.Threading.Thread.Sleep(timeOut);
                List<byte> data = new List<byte>();
                byte[] buffer = new byte[1024];
                while (true)
                {
                    int length = 0;
                    try
                    {
                        // If StopService has already cleared port, this throws and the catch ends
                        // the loop with no data.
                        port.ReadTimeout = 100;
                        length = port.Read(buffer, 0, buffer.Length);
                    }
                    catch
                    { break; }
                    if (length > 0)
                    {
                        for (int i = 0; i < length; i++)
                        {
                            data.Add(buffer[i]);
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // An idle tick returns here before any logging, so polling only writes to the log
                // when bytes actually arrive.
                if (data.Count <= 0) return;
                string Message = System.Text.Encoding.Default.GetString(data.ToArray());
                LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【接收】：" + System.BitConverter.ToString(data.ToArray()));
                LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【转发】：" + Message);
                try
                {
                    // Forwarding is skipped when the configured output name is "无" and also when
                    // portOut was never opened.
                    if (GlobalStatic.VirtualPortNameOut != "无")
                    {
                        if (portOut != null && !portOut.IsOpen)
                        {
                            portOut.Open();
                        }
                        if (portOut != null && portOut.IsOpen)
                        {
                            LoggerManagerHelp.AddInfo("虚拟协议识别钞票机虚拟机下出钞【转发头】：" + this.portOut.PortName + ";转发值：" + System.BitConverter.ToString(data.ToArray()));
                            portOut.Write(data.ToArray(), 0, data.Count);
                        }
                    }
                }
                catch (Exception exception)
                {
                    LoggerManagerHelp.AddFatal("虚拟协议识别钞票机转发异常", exception);
                }

                decimal money = 0;
                //匹配规则转成金额模式
                var matchs = System.Text.RegularExpressions.Regex.Matches(Message, this.sRegex);
                if (matchs.Count > 0)
                {
                    var m = matchs[matchs.Count - 1];
                    if (decimal.TryParse(m.Groups["Money"].Value, out money))
                    {
                        money.ToString("F0");
                        if (this.RecognizeEvent != null)
                        {
                            this.RecognizeEvent(money, this);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LoggerManagerHelp.AddFatal("虚拟协议识别钞票机串口回调异常", exception);
            }
            finally
            {
                // Running in finally, this releases the guard even after an exception, so later
                // ticks are not blocked forever.
                System.Threading.Interlocked.Exchange(ref _lock, 0);
            }
        }

    }
}

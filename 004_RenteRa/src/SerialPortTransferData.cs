/*
 * Bridges two serial ports: a background task polls a host port and forwards each batch of
 * received bytes to a printer port, and an optional event can inspect a batch and veto forwarding
 * it. Start reads port names and baud rates from GlobalStatic, opens both ports and launches the
 * loop. Stop cancels the token, waits briefly for the task to finish and then closes both ports.
 * While running, each pass also copies the host port's CTS and DSR input lines onto the printer
 * port's RTS and DTR outputs. WriteByte sends bytes straight to the printer port under the same
 * lock as forwarded data.
 */
using GlobalParams;
using LogFileHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenteRa
{
    /// <summary>
    /// 串口的发送接收类，串口内部类
    /// </summary>
    public partial class SerialPortTransferData : ITransDataPrinter
    {
        /// <summary>
        /// Raised once per non-empty batch read from the host port. The handler receives the bytes
        /// and the printer port, and its out flag decides whether the loop forwards the batch. With
        /// no subscriber, every batch is forwarded.
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent;

        /// <summary>
        /// In milliseconds. It serves as the serial read timeout, the pause between loop passes,
        /// and, divided by 4, the polling step in Stop.
        /// </summary>
        private int receiveTimeOut;   // 读超时时间
        private bool isCanReadData;   // 是否允许读取数据
        private System.IO.Ports.SerialPort lptSerial;     // 打印串口
        private System.IO.Ports.SerialPort hostSerial;   // 串口通讯串口
        private System.Threading.Tasks.Task task;  // 线程任务
        private CancellationTokenSource cancelSource;  // 线程结束标志

        /// <summary>
        /// 构造函数
        /// </summary>
        public SerialPortTransferData()
        {
            receiveTimeOut = 1000;
            isCanReadData = true;
            // Created here so that calling Stop before Start has a non-null source to cancel.
            // Start replaces it with a new one.
            cancelSource = new CancellationTokenSource();
        }

        /// <summary>
        /// 接受串口数据
        /// </summary>
        /// <param name="serialPort"></param>
        /// <returns></returns>
        private byte[] ReceiveBytesFromSerial(System.IO.Ports.SerialPort serialPort)
        {
            int dataLength = 0;
            List<byte> recBytesList;
            recBytesList = new List<byte>();

            // Snapshot of the bytes buffered at entry; bytes that arrive later are left for the
            // next call. If BytesToRead is 0, the loop never runs and an empty array is returned.
            dataLength = serialPort.BytesToRead;
            serialPort.ReadTimeout = receiveTimeOut;

            int recDataLength = 0;
            // Repeats until the running total reaches the snapshot size. For example, with 12
            // bytes buffered and a first Read that returns 8, another Read is issued.
            while (recDataLength < dataLength)
            {
                try
                {
                    byte[] bytes = new byte[dataLength];
                    int bytesRead = serialPort.Read(bytes, 0, bytes.Length);

                    recDataLength = recDataLength + bytesRead;

                    if (bytesRead > 0)
                    {
                        // Only the prefix actually filled by Read is kept, so unused slots of the
                        // buffer are not forwarded.
                        byte[] bBytes = new byte[bytesRead];
                        Array.Copy(bytes, bBytes, bytesRead);
                        recBytesList.AddRange(bBytes);
                    }
                }
                catch
                {
                    // A timeout or any other read error ends the loop and returns the bytes
                    // collected so far.
                    break;
                }
            }

            return recBytesList.ToArray();
        }

        /// <summary>
        /// 启动
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                string hostPortName = GlobalParams.GlobalStatic.TransPrinterIPOrCom;
                string printerPortName = GlobalParams.GlobalStatic.LPTNumber;
                int hostBaudRate = GlobalParams.GlobalStatic.TransBaurateOrPort;

                int printerBaudRate = GlobalStatic.PrinterPort;

                // A blank host or printer port name makes Start return false before any port is
                // opened.
                if (string.IsNullOrWhiteSpace(hostPortName))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(printerPortName))
                {
                    return false;
                }

                hostSerial = new System.IO.Ports.SerialPort();
                hostSerial.BaudRate = hostBaudRate;
                hostSerial.PortName = hostPortName;
                hostSerial.Open();

                lptSerial = new System.IO.Ports.SerialPort();
                lptSerial.BaudRate = printerBaudRate;
                lptSerial.PortName = printerPortName;
                lptSerial.Open();

                // A fresh source is needed because a previous Stop leaves the old one cancelled.
                // Passing the token to the Task constructor also means a cancel issued before the
                // task starts prevents it from running.
                cancelSource = new CancellationTokenSource();
                task = new Task(() => DataReceive(hostSerial, lptSerial, cancelSource.Token), cancelSource.Token);
                task.Start();
                return true;
            }
            catch (Exception exp)
            {
                LoggerManagerHelp.AddFatal($"打印机[{exp.StackTrace}]启动失败！", exp);
                // If opening the printer port fails, the host port opened just before is closed
                // and disposed here.
                if (hostSerial != null)
                {
                    hostSerial.Close();
                    hostSerial.Dispose();
                }
                return false;
            }
        }

        /// <summary>
        /// 检查打印机状态端口
        /// </summary>
        /// <param name="seialPort"></param>
        /// <returns></returns>
        private bool CheckSerial(System.IO.Ports.SerialPort seialPort)
        {
            // Returns true when the port is already open or opens successfully; any exception is
            // logged and yields false. DataReceive ignores the result.
            string port = null;
            int baudurate = 0;

            try
            {
                if (seialPort.IsOpen)
                {
                    return true;
                }
                else
                {
                    seialPort.Open();

                    if (seialPort.IsOpen)
                    {
                        return true;
                    }
                    else
                    {
                        port = seialPort.PortName;
                        baudurate = seialPort.BaudRate;

                        seialPort.Dispose();

                        seialPort = new System.IO.Ports.SerialPort();

                        seialPort.PortName = port;
                        seialPort.BaudRate = baudurate;

                        seialPort.Open();

                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                LoggerManagerHelp.AddFatal($"状态端口[{exp.StackTrace}]打开失败！", exp);
                return false;
            }
        }

        /// <summary>
        /// 数据接受
        /// </summary>
        /// <param name="hostSerial"></param>
        /// <param name="lptSerial"></param>
        private void DataReceive(System.IO.Ports.SerialPort hostSerial, System.IO.Ports.SerialPort lptSerial, CancellationToken tsToken)
        {
            byte[] receiveBytes;
            bool isCanReceive;

            while (true)
            {
                try
                {
                    // Cancellation is checked only at the top of each pass, so stopping can take
                    // up to one sleep plus one read. The loop closes and disposes both ports
                    // itself before exiting.
                    if (tsToken.IsCancellationRequested)
                    {
                        hostSerial.Close();
                        lptSerial.Close();
                        hostSerial.Dispose();
                        lptSerial.Dispose();
                        break;
                    }

                    //验证状态口是否断开
                    CheckSerial(hostSerial);
                    CheckSerial(lptSerial);

                    // Host CTS drives printer RTS and host DSR drives printer DTR. The property is
                    // written only when the values differ.
                    if (lptSerial.RtsEnable != hostSerial.CtsHolding)
                    {
                        lptSerial.RtsEnable = hostSerial.CtsHolding;
                    }

                    if (lptSerial.DtrEnable != hostSerial.DsrHolding)
                    {
                        lptSerial.DtrEnable = hostSerial.DsrHolding;
                    }

                    receiveBytes = ReceiveBytesFromSerial(hostSerial);
                    isCanReceive = false;

                    if (receiveBytes.Length > 0)
                    {
                        if (ReceiveByteEvent != null)
                        {
                            // The handler must assign isCanReceive. Leaving it false drops the
                            // batch instead of sending it to the printer.
                            ReceiveByteEvent(receiveBytes, lptSerial, out isCanReceive);
                        }
                        else
                        {
                            isCanReceive = true;
                        }

                        if (isCanReceive)
                        {
                            SendData(lptSerial, receiveBytes);
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Any exception in a pass is swallowed, and the loop sleeps for receiveTimeOut
                // before polling again. With the default of 1000, forwarding therefore happens at
                // most about once per second.
                Thread.Sleep(receiveTimeOut);
            }
        }

        /// <summary>
        /// 发送数据的对象
        /// </summary>
        private static object sendDataLocker = new object();

        /// <summary>
        /// 向指定串口发送数据
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="sendBytes"></param>
        /// <returns></returns>
        private bool SendData(System.IO.Ports.SerialPort serialPort, byte[] sendBytes)
        {
            // The lock object is static, so writes are serialized across every instance, for both
            // the receive loop and WriteByte.
            lock (sendDataLocker)
            {
                serialPort.Write(sendBytes, 0, sendBytes.Length);
            }

            // Returns true whenever Write does not throw. Exceptions propagate: WriteByte catches
            // and logs them, while in DataReceive they fall into the loop's empty catch.
            return true;
        }

        /// <summary>
        /// 向LPT1写入数据
        /// </summary>
        /// <param name="bs"></param>
        /// <param name="isCloseStream"></param>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            // A write failure, including one on a port that Start never opened, is logged and
            // reported as false.
            try
            {
                return SendData(lptSerial, bs);
            }
            catch (Exception exp)
            {
                LoggerManagerHelp.AddFatal($"打印机[{exp.StackTrace}]写入数据失败！", exp);
                return false;
            }
        }

        /// <summary>
        ///  发送字符串使用的系统系统默认编码
        /// </summary>
        /// <param name="content"></param>
        /// <param name="_encode"></param>
        /// <returns></returns>
        public bool WriteByte(string content, Encoding _encode)
        {
            // The string is converted to bytes by PrinterContent.GetByte using the given encoding,
            // then sent through the byte overload.
            var bBit = PrinterContent.GetByte(content, _encode);
            return WriteByte(bBit, true);
        }

        /// <summary>
        /// 结束
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            int tryLoop = 0;
            bool isStop = false;

            try
            {
                if (cancelSource != null)
                {
                    cancelSource.Cancel();

                    tryLoop = 0;
                    // Checks the task up to six times (tryLoop 0 through 5), sleeping
                    // receiveTimeOut/4 between checks. With the default 1000 that is 250 ms, so
                    // the wait is at most about 1.5 s.
                    while (tryLoop <= 5)
                    {
                        tryLoop++;

                        if (task == null)
                        {
                            isStop = true;
                            break;
                        }

                        // A cancelled, completed or faulted task all count as stopped. A task
                        // still running after the last check leaves isStop false.
                        if (task.Status == TaskStatus.Canceled || task.Status == TaskStatus.RanToCompletion)
                        {
                            isStop = true;
                            break;
                        }

                        if (task.Status == TaskStatus.Faulted)
                        {
                            isStop = true;
                            break;
                        }

                        Thread.Sleep(receiveTimeOut / 4);
                    }
                }

                // The reference is cleared whether or not the task was seen to finish.
                task = null;
            }
            catch (Exception exp)
            {
                LoggerManagerHelp.AddFatal($"打印机[{exp.StackTrace}]停止失败！", exp);
            }

            try
            {
                // Both ports are closed here too, so they are released even when the task did not
                // reach its own cleanup in time. Any errors from this are ignored.
                if (hostSerial != null)
                {
                    hostSerial.Close();
                    hostSerial.Dispose();
                }

                if (lptSerial != null)
                {
                    lptSerial.Close();
                    lptSerial.Dispose();
                }
            }
            catch
            {
            }

            // Reports only whether the task was observed to stop, not whether the ports closed
            // cleanly.
            return isStop;
        }
    }
}

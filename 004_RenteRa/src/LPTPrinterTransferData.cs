/*
 * Relays data from a serial port to an LPT printer. Start reads the port name and baud rate from
 * GlobalParams, opens the port and launches a background task. About once per sleepTime that task
 * drains whatever bytes are waiting and offers them to ReceiveByteEvent subscribers. It then sends
 * them to LPTPrinterHelper.Print unless a subscriber sets the out flag to false. The port stays
 * open between reads until Stop cancels the task, waits briefly, closes and disposes the port and
 * drops the printer helper; WriteByte needs Start to have run first because the helper is created
 * there.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenteRa
{
    /// <summary>
    //特性:支持LPT打印
    //涉及的主要技术：多线程,委托等
    //特点：
    //1 通过设置BaudRate=bt 设置波特率，通过设置PortName=comNum 设置串口号;
    //2 访问量高，接收数据时间较长，所以必须要用"生产者---消费者"模式
    //3:支持数据编码
    //4:特点,生产者(接收数据)时,不关闭串口;当单块块发送完毕后,不用关闭串口;当项目停止时，才关闭串口
    /// </summary>
    public partial class LPTPrinterTransferData : ITransDataPrinter
    {
        /// <summary>
        /// 休眠时间
        /// </summary>
        private int sleepTime;
        /// <summary>
        /// 数据接受对象
        /// </summary>
        private SerialPort hostSerial;

        /// <summary>
        /// 封装串口打印机
        /// </summary>
        private LPTPrinterHelper lptPrinter;

        /// <summary>
        /// 接受数据的"生产者线程"
        /// </summary>
        private Task produceTask;
        /// <summary>
        /// task的绑定连接
        /// </summary>
        private CancellationTokenSource cancelTaskSource;
        /// <summary>
        /// 读取数据"生产者"的消息通知
        /// </summary>
        private ReceiveByteHandle receiveData;
        /// <summary>
        /// 接受数据的事件通知
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent
        {
            // Adds handlers without a lock by retrying the compare-exchange until no other thread
            // has changed receiveData between the read and the swap.
            add
            {
                ReceiveByteHandle originalHandler;
                ReceiveByteHandle assumedHandler;
                do
                {
                    // A snapshot is needed because Delegate.Combine builds a new immutable list,
                    // and the swap succeeds only if the field still holds this snapshot.
                    originalHandler = this.receiveData;
                    assumedHandler = (ReceiveByteHandle)Delegate.Combine(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.receiveData, assumedHandler, originalHandler) != originalHandler);
            }

            remove
            {
                ReceiveByteHandle originalHandler;
                ReceiveByteHandle assumedHandler;
                do
                {
                    originalHandler = this.receiveData;
                    // Delegate.Remove returns null once the last handler is gone, which AcceptTask
                    // treats as having no subscriber.
                    assumedHandler = (ReceiveByteHandle)Delegate.Remove(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.receiveData, assumedHandler, originalHandler) != originalHandler);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LPTPrinterTransferData()
        {
            //设置默认休眠时间
            this.sleepTime = 1000;
            //停止接受数据的绑定
            cancelTaskSource = new CancellationTokenSource();
            //先停止
            this.Stop();
            //设置默认休眠时间
            this.sleepTime = 1000;
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="serialPort"></param>
        /// <returns></returns>
        private byte[] GetBytes(SerialPort serialPort)
        {
            // Drains the bytes buffered at the moment of the call; with nothing waiting, count is
            // 0, the loop is skipped and an empty array comes back.
            List<byte> datas = new List<byte>();
            int count = 0;
            int total = 0;
            int len = 0;
            byte[] readBytes = null;
            //获得当前串口缓冲数据的字节数，存到count中
            count = serialPort.BytesToRead;
            //设置读取超时
            serialPort.ReadTimeout = this.sleepTime;
            // Example: count is 10 and the first Read returns 6, so total becomes 6 and another
            // read of up to 10 follows; more than 10 bytes can be collected if data keeps
            // arriving.
            while (total < count)
            {
                try
                {
                    //建立字节数组
                    byte[] readBuffer = new byte[count];
                    //用方法 Read(字节数组，字节数组的偏移量0，读入字节的最大个数) 
                    //返回读入字节的个数，存到len中。
                    len = serialPort.Read(readBuffer, 0, readBuffer.Length);
                    total += len;
                    if (len > 0)
                    {
                        readBytes = new byte[len];
                        Array.Copy(readBuffer, readBytes, len);
                        datas.AddRange(readBytes);
                    }
                }
                catch (Exception ex)
                {
                    // A read timeout (ReadTimeout is sleepTime, 1000 ms by default) or any other
                    // read error ends the loop, keeping the bytes already gathered.
                    break;
                }
            }

            return datas.ToArray();
        }

        /// <summary>
        /// 启动数据接受
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            try
            {
                // The printer helper is created before the port-name check, so it exists even when
                // Start returns false.
                this.lptPrinter = new LPTPrinterHelper();
                this.lptPrinter.Model = GlobalParams.GlobalStatic.LPTNumber;
                //校验数据
                if (string.IsNullOrWhiteSpace(GlobalParams.GlobalStatic.TransPrinterIPOrCom))
                {
                    // A blank port name returns false without opening a port or starting the task.
                    return false;
                }
                //初始化类
                hostSerial = new SerialPort();
                //获得波特率
                hostSerial.BaudRate = GlobalParams.GlobalStatic.TransBaurateOrPort;
                //获得端口号
                hostSerial.PortName = GlobalParams.GlobalStatic.TransPrinterIPOrCom;
                //打开串口
                hostSerial.Open();

                //已取消的绑定不能再启动task
                if (cancelTaskSource == null || cancelTaskSource.IsCancellationRequested)
                {
                    // The constructor calls Stop, which cancels its fresh source, so the first
                    // Start always builds a new source here.
                    cancelTaskSource = new CancellationTokenSource();
                }
                //退出Task
                CancellationToken ct = cancelTaskSource.Token;
                //启动task
                this.produceTask = new Task(() =>
                {
                    // The task gets hostSerial itself, so AcceptTask and Stop work on the same
                    // port object.
                    AcceptTask(hostSerial, ct);
                }, ct);
                this.produceTask.Start();
            }
            catch (Exception ex)
            {
                // Open throws if the port is missing or busy; the failure is logged under message
                // 220 and no task is started.
                LogFileHelper.LoggerManagerHelp.AddFatal(WelbenoStringHelper.GetStringInfo(220), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 打开串口
        /// </summary>
        /// <param name="serialPort"></param>
        private bool OpenAndSetBaudRate(SerialPort serialPort)
        {

            // AcceptTask ignores this result; when the port still cannot be opened, the next read
            // throws inside AcceptTask's catch and the loop retries after its sleep.
            try
            {
                //如果处于关闭状态
                if (!serialPort.IsOpen)
                {
                    //打开
                    serialPort.Open();
                    //仍未打开时,重新建立串口
                    if (!serialPort.IsOpen)
                    {
                        string portName = serialPort.PortName;
                        int baudRate = serialPort.BaudRate;
                        ObjectDisponse(serialPort);
                        serialPort = new SerialPort();
                        serialPort.PortName = portName;
                        serialPort.BaudRate = baudRate;
                        serialPort.Open();
                    }
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal(WelbenoStringHelper.GetStringInfo(240), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 接受数据执行方法
        /// </summary>
        /// <param name="serialPort"></param>
        /// <param name="token"></param>
        private void AcceptTask(SerialPort serialPort, CancellationToken token)
        {
            // Cancellation is checked only at the top of each pass, so shutdown can lag by one
            // read timeout plus one sleep.
            byte[] receiveBytes = null;
            bool status = true;
            while (true)
            {
                try
                {
                    if (token.IsCancellationRequested)
                    {
                        //关闭串口
                        SerialPortClose(serialPort);
                        ObjectDisponse(serialPort);
                        break;
                    }

                    // Re-opens the port if something closed it since the last pass; an already
                    // open port is left untouched.
                    OpenAndSetBaudRate(serialPort);
                    receiveBytes = GetBytes(serialPort);
                    //接收到数据返回没有
                    status = false;

                    //如果数据长度>0
                    if (receiveBytes.Length > 0)
                    {
                        // A subscriber can inspect the bytes and the port and set status to false
                        // so the bytes are not printed.
                        if (this.receiveData != null)
                        {
                            //执行回调
                            this.receiveData(receiveBytes, serialPort, out status);
                        }
                        else
                        {
                            // With no subscriber, every received block goes to the printer.
                            status = true;
                        }

                        //发送数据
                        if (status)
                        {
                            // Print goes through WriteByte, so a printer error is logged there and
                            // the loop keeps running.
                            this.WriteByte(receiveBytes);
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                // Errors are swallowed and the task sleeps after every pass, so the port is polled
                // about once per sleepTime.
                Thread.Sleep(sleepTime);
            }
        }

        /// <summary>
        /// 封装写数据
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {
            try
            {
                // After Stop sets lptPrinter to null this call throws, so the error is logged
                // under message 255 and false is returned.
                return this.lptPrinter.Print(bs);
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal(WelbenoStringHelper.GetStringInfo(255), ex);
                return false;
            }
        }

        /// <summary>
        /// 打印指定字符串
        /// </summary>
        /// <param name="content"></param>
        /// <param name="_encode"></param>
        /// <returns></returns>
        public bool WriteByte(string content, System.Text.Encoding _encode)
        {
            // The string is encoded and then handed to the byte overload, so it follows the same
            // printing and error handling.
            byte[] bs = PrinterContent.GetByte(content, _encode);
            //默认关闭流
            return this.WriteByte(bs);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <returns></returns>
        public bool Stop()
        {
            int i = 0;
            bool isSucc = false;

            //停止task
            try
            {
                if (cancelTaskSource != null)
                {
                    //取消任务绑定
                    cancelTaskSource.Cancel();

                    i = 0;
                    // The loop runs at most six times, sleeping sleepTime/4 (250 ms by default)
                    // after each check, so the wait lasts about 1.5 s.
                    while (i <= 5)
                    {
                        i++;
                        // A null task, as on the constructor's call, counts as already stopped.
                        if (produceTask == null)
                        {
                            isSucc = true;
                            break;
                        }

                        // AcceptTask leaves its loop normally, so a cooperative exit shows up as
                        // RanToCompletion; Canceled covers a token that was cancelled before the
                        // task ran.
                        if (produceTask.Status == TaskStatus.Canceled || produceTask.Status == TaskStatus.RanToCompletion)
                        {
                            isSucc = true;
                            break;
                        }
                        else if (produceTask.Status == TaskStatus.Faulted)
                        {
                            isSucc = true;
                            break;
                        }

                        Thread.Sleep(sleepTime / 4);
                    }
                }
                // The reference is dropped even when the wait ran out, so isSucc stays false and
                // the task may still be running.
                produceTask = null;

            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal(WelbenoStringHelper.GetStringInfo(259), ex);
            }

            //先关闭Serial端口
            try
            {
                if (hostSerial != null)
                {
                    // The task may already have closed and disposed this port on its way out; here
                    // it is closed and disposed again.
                    SerialPortClose(hostSerial);
                    //清除
                    ObjectDisponse(this.hostSerial);
                }

                // Clearing the helper makes any later WriteByte fail until Start creates a new
                // one.
                this.lptPrinter = null;
            }
            catch (Exception ex)
            {

            }
            // True only if the task was found finished, cancelled, faulted or absent within the
            // wait.
            return isSucc;
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        /// <param name="serialPort"></param>
        private void ObjectDisponse(SerialPort serialPort)
        {
            // There is no null check here, so callers must pass a real port, as Stop does by
            // testing hostSerial first.
            serialPort.Dispose();
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        /// <param name="serialPort"></param>
        private void SerialPortClose(SerialPort serialPort)
        {
            // Close releases the port so another Start can open the same port name again.
            serialPort.Close();
        }
    }
}

/*
 * Relays data between local TCP clients and a network printer. Start opens a listener on
 * ListenPort and, on separate threads, an outgoing connection to TargetIP:TargetPort. Each
 * accepted client gets its own task: it receives chunks, offers them to ReceiveByteEvent, and by
 * default forwards them through SendData. SendData writes to the printer and sends any reply back
 * to that client. Connection fields are shared by all threads and guarded by static locks, so
 * every instance shares the same locks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonHelper;
using LogFileHelper;

namespace RenteRa
{
    public partial class SocketTransferData:ITransDataPrinter
    {
        public string TargetIP { get; set; }
        public int ListenPort { get; set; }
        public int TargetPort { get; set; }

        /// <summary>
        /// Raised for each received chunk with a copy of the bytes and the client socket; the
        /// handler's out value decides whether the chunk is forwarded to the printer.
        /// </summary>
        public event ReceiveByteHandle ReceiveByteEvent;

        /// <summary>
        /// Held around every open, close or write of the printer connection, so a reconnect cannot
        /// run while a write is in progress.
        /// </summary>
        static object _lock_SendByteTransfing = new object();
        static object _lock_SendByte = new object();
        static object _lock_Print = new object();

        Socket _socketServer;
        bool _isStop;

        /// <summary>
        /// Reads the printer address and ports from GlobalParams; the listen port comes from
        /// TransBaurateOrPort.
        /// </summary>
        public SocketTransferData()
        {

            TargetIP = GlobalParams.GlobalStatic.PrinterIP;
            ListenPort = GlobalParams.GlobalStatic.TransBaurateOrPort;
            TargetPort = GlobalParams.GlobalStatic.PrinterPort;
        }

        /// <summary>
        /// Returns false if TargetIP fails CheckIPValidate or any step throws, for example when
        /// Bind finds ListenPort already in use.
        /// </summary>
        public bool Start()
        {
            IPEndPoint _socketEndPotintListen;
            ThreadStart _socketTaskListieningFun;
            ThreadStart _socketTaskTransferingFun;
            bool _isStart;
            try
            {
                if (TargetIP.CheckIPValidate())
                {
                    // Drops any earlier listener so Start can be called again, then clears the
                    // stop flag before the accept thread starts.
                    CloseListening();
                    _isStop = false;
                    _socketServer = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Binds on every local IPv4 interface with a backlog of 2000 pending
                    // connections.
                    _socketEndPotintListen = new IPEndPoint(IPAddress.Any, ListenPort);
                    _socketServer.Bind(_socketEndPotintListen);
                    _socketServer.Listen(2000);
                    _socketTaskTransferingFun = new ThreadStart(taskSocketTransfingFunc);
                    new Thread(_socketTaskTransferingFun).Start();
                    _socketTaskListieningFun = new ThreadStart(taskSocketListeningFunc);
                    new Thread(_socketTaskListieningFun).Start();
                    _isStart = true;

                }
                else
                {
                    _isStart = false;
                }
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn("寞恍啗made?", ex);
                _isStart = false;
            }
            return _isStart;
        }
        TcpClient _socketTransfing;
        NetworkStream _SocketNetStream;
        IPEndPoint _RemoteEndPoint;

        /// <summary>
        /// Any connect failure is swallowed. _socketTransfing may then exist while _SocketNetStream
        /// stays null. WriteByte recovers from this because its Write throws, CloseTransing clears
        /// both fields, and the next attempt reconnects.
        /// </summary>
        void StartTransing()
        {
            try
            {
                if (_socketTransfing != null)
                {
                    CloseTransing();
                }
                _socketTransfing = new TcpClient();
                _RemoteEndPoint = new IPEndPoint(IPAddress.Parse(TargetIP), TargetPort);
                _socketTransfing.Connect(_RemoteEndPoint);
                _SocketNetStream = _socketTransfing.GetStream();
                // These 100 ms timeouts apply until readTcpMessage raises the read timeout to 200
                // ms.
                _SocketNetStream.ReadTimeout = 100;
                _SocketNetStream.WriteTimeout = 100;
            }
            catch
            {


            }

        }

        void taskSocketListeningFunc()
        {
            try
            {
                while (true)
                {
                    LoggerManagerHelp.AddWarn("羅?");
                    // Accept blocks, so _isStop is only checked after the next connection arrives.
                    // A SocketException from a closed listener ends the loop through the catch
                    // below.
                    Socket _socketClient = _socketServer.Accept();
                    if (_isStop)
                    {
                        _socketClient.Close();
                        _socketServer.Close();
                        break;
                    }
                    // Each client runs on its own task, so one slow client does not block
                    // accepting others.
                    Task _taskPot = new Task(() => { receviceTcpMessage(_socketClient); });
                    _taskPot.Start();
                }
            }
            catch (SocketException ex)
            {
                LoggerManagerHelp.AddWarn("makex=SocketException:", ex);
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn("makex=Exception:", ex);
            }
        }
        /// <summary>
        /// The loop ends when the peer closes, when Receive returns 0, when _isStop is set, or
        /// after more than 30 consecutive SocketExceptions. A successful receive resets the counter
        /// to 0.
        /// </summary>
        private void receviceTcpMessage(Socket client)
        {
            int _bufErrorTimes = 0;
            List<byte> _bufArray = new List<byte>();
            while (!_isStop)
            {
                if (_bufErrorTimes > 30)
                    break;
                // A value of -1 makes Receive wait with no timeout.
                client.ReceiveTimeout = -1;
                try
                {
                    byte[] _buf = new byte[1024];
                    int recSize = client.Receive(_buf);
                    Console.WriteLine(client.Connected);
                    if (recSize > 0)
                    {
                        Byte[] realBuf = new Byte[recSize];
                        Array.Copy(_buf, realBuf, recSize);
                        List<Byte> recBufs = new List<byte>();
                        recBufs.AddRange(realBuf);
                        // This stays true when no handler is attached. A handler must assign it
                        // because it is an out parameter.
                        bool isSendData = true;
                        if (ReceiveByteEvent != null)
                            ReceiveByteEvent(recBufs, client, out isSendData);
                        Console.WriteLine("羅 ＜from:" + Encoding.UTF8.GetString(recBufs.ToArray()));
                        if (isSendData)
                            this.SendData(recBufs.ToArray(), client);
                        _bufErrorTimes = 0;
                    }
                    else
                    {
                        break;
                    }
                }
                catch (SocketException)
                {

                    _bufErrorTimes++;
                    if (_bufArray.Count > 0)
                    {
                        Byte[] _bufSend = _bufArray.ToArray();
                        this.SendData(_bufSend, client);
                    }
                    continue;
                }
                catch (Exception)
                {

                    return;
                }

            }
            try
            {
                client.Close();
            }
            catch
            {

            }
        }


        /// <summary>
        /// _lock_SendByte is static, so writes and reply reads from all clients run one at a time.
        /// This keeps one client's request paired with its own reply.
        /// </summary>
        public void SendData(byte[] bs, Socket _client)
        {

            lock (_lock_SendByte)
            {
                try
                {
                    // Passing false reuses the open printer connection instead of reconnecting for
                    // every chunk.
                    this.WriteByte(bs, false);

                    // Called after WriteByte releases its lock. If no stream exists, the read
                    // throws inside readTcpMessage and an empty array comes back, so nothing is
                    // sent.
                    byte[] _buf = readTcpMessage();
                    if (_buf.Length > 0)
                        _client.Send(_buf);
                }
                catch (Exception ex)
                {
                    LoggerManagerHelp.AddFatal("chulmakez", ex);
                }
            }
        }


        /// <summary>
        /// Each step has its own try, so a failure in one does not stop the fields from being
        /// nulled. Null fields are what tell WriteByte to reconnect.
        /// </summary>
        void CloseTransing()
        {
            try
            {
                if (_SocketNetStream != null)
                {
                    _SocketNetStream.Close();
                    _SocketNetStream = null;
                }
            }
            catch
            {

            }

            try
            {
                if (_socketTransfing != null)
                {
                    try
                    {
                        _socketTransfing.Client.Dispose();
                    }
                    catch
                    {

                    }
                    try
                    {
                        _socketTransfing.Close();
                        _socketTransfing = null;
                    }
                    catch { }
                    _SocketNetStream = null;
                }
            }
            catch
            {


            }

        }

        /// <summary>
        /// Nulls _socketServer after disposing it, so a later Start or Stop sees no listener.
        /// </summary>
        void CloseListening()
        {
            try
            {
                if (_socketServer != null)
                {
                    try
                    {
                        _socketServer.Disconnect(true);
                    }
                    catch
                    {

                    }
                    _socketServer.Close();
                    _socketServer.Dispose();
                    _socketServer = null;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs on the thread launched by Start to open the printer connection under the transfer
        /// lock.
        /// </summary>
        void taskSocketTransfingFunc()
        {
            lock (_lock_SendByteTransfing)
            {
                CloseTransing();
                StartTransing();
            }
        }

        /// <summary>
        /// Makes up to five attempts: the counter goes 1 to 5 while _errorTime &lt;= 4 holds. Each
        /// failed attempt closes the connection and sleeps 1 ms. With isCloseStream true, every
        /// attempt first closes and reopens the connection. Returns true only after a write and
        /// flush succeed.
        /// </summary>
        public bool WriteByte(byte[] bs, bool isCloseStream = true)
        {

            lock (_lock_SendByteTransfing)
            {
                int _errorTime = 0;
                bool _flag = false;
                while (_errorTime <= 4)
                {
                    _errorTime++;
                    if (isCloseStream)
                    {
                        CloseTransing();
                    }
                    if (_socketTransfing == null)
                    {
                        try
                        {
                            StartTransing();
                        }
                        catch
                        {
                            CloseTransing();
                        }
                    }

                    try
                    {
                        _SocketNetStream.Write(bs, 0, bs.Length);

                        _SocketNetStream.Flush();
                        _flag = true;
                        break;
                    }
                    catch
                    {
                        CloseTransing();

                    }

                    if (!_flag)
                    {
                        Thread.Sleep(1);
                    }
                }

                return _flag;
            }
        }

        /// <summary>
        /// Uses the default isCloseStream of true, so each string write goes out on a fresh
        /// connection.
        /// </summary>
        public bool WriteByte(string content, Encoding _encode)
        {
            byte[] bs = PrinterContent.GetByte(content, _encode);
            return WriteByte(bs, true);
        }

        /// <summary>
        /// Collects printer output until Read returns 0 or the 200 ms timeout throws. The exception
        /// is caught, so the method returns whatever arrived before the printer went quiet,
        /// possibly nothing.
        /// </summary>
        byte[] readTcpMessage()
        {
            lock (_lock_Print)
            {
                List<byte> _bufArray = new List<byte>();
                try
                {
                    _SocketNetStream.ReadTimeout = 200;
                    int _recSize = 1;
                    byte[] _buf = new byte[1024];
                    byte[] _realBuf = new byte[] { };
                    do
                    {
                        // Reuses one 1024-byte buffer and copies only the _recSize bytes actually
                        // read, so stale bytes from an earlier read are never appended.
                        _recSize = _SocketNetStream.Read(_buf, 0, _buf.Length);
                        if (_recSize > 0)
                        {
                            _realBuf = new byte[_recSize];
                            Array.Copy(_buf, _realBuf, _recSize);
                            _bufArray.AddRange(_realBuf);
                        }

                    } while (_recSize > 0);



                }
                catch (Exception)
                {
                }

                return _bufArray.ToArray();
            }
        }

        /// <summary>
        /// Sets _isStop first so receive loops and the accept thread see it. It then opens and
        /// closes a short connection to PrinterIP:TargetPort, logging any failure, and closes the
        /// listener. It always returns true.
        /// </summary>
        public bool Stop()
        {
            _isStop = true;
            try
            {
                if (_socketServer != null)
                {
                    TcpClient _socketStop = new TcpClient();
                    IPEndPoint _stopTmpServer = new IPEndPoint(IPAddress.Parse(GlobalParams.GlobalStatic.PrinterIP), TargetPort);

                    _socketStop.Connect(_stopTmpServer);
                    _socketStop.Close();
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("makez", ex);
            }
            CloseListening();

            return true;
        }




    }
}

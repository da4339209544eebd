/*
 * Sends printer bytes to a network printer over one TCP connection that is opened on first use and
 * then reused. Model must be set to an M_NetPrinter first, because GetSocket reads its address and
 * port when it creates the socket. Open only triggers that connection. Print turns text into bytes
 * through PrinterContent and sends them on the cached socket. If that send fails, it drops the
 * socket, reconnects once and tries again. Close disconnects and clears the cached socket, so the
 * next call opens a fresh connection.
 */
namespace RenteRa
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    public class NetPrinterHelper : IPrinterHelper
    {
        private Socket _socket;
        private M_NetPrinter _NetPrinter;
        private object _model;

        /// <summary>
        /// Returns true even when no socket was ever opened; if disconnecting throws, the result is
        /// false and _socket keeps its old value.
        /// </summary>
        public bool Close()
        {
            try
            {
                if (this._socket != null)
                {
                    if (this._socket.Connected)
                    {
                        this._socket.Disconnect(true);
                    }
                    this._socket.Close();
                    this._socket.Dispose();
                    this._socket = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public System.Collections.Generic.List<string> GetPrinterList()
        {
            return new System.Collections.Generic.List<string>();
        }

        public bool Open()
        {
            // Without a model there is no address to connect to; a failed connect below is not
            // caught and reaches the caller.
            if (this._NetPrinter == null)
            {
                return false;
            }
            return this.GetSocket().Connected;
        }

        public bool Print(string data, Encoding _Encode)
        {
            byte[] buffer = PrinterContent.GetByte(data, _Encode);
            return this.Print(buffer);
        }

        public bool Print(byte[] data)
        {
            try
            {
                // The first attempt uses the cached socket, or connects if none is cached yet.
                if (this.PrintNew(data))
                {
                    return true;
                }
                // A failed send may leave a broken connection, and GetSocket only builds a new
                // socket when _socket is null, so it must be cleared first.
                if (this._socket != null)
                {
                    this._socket.Close();
                    this._socket.Dispose();
                }
                this._socket = null;
                this._socket = this.GetSocket();
                // A second failure, or a connect exception, ends as false after logging.
                return this.PrintNew(data);
            }
            catch (Exception exception)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal(GetMessage(426), exception);
            }
            return false;
        }

        /// <summary>
        /// Send and connect errors are logged and reported as false instead of thrown; a socket
        /// obtained here through GetSocket stays cached for later calls.
        /// </summary>
        public bool PrintNew(byte[] data)
        {
            bool is_Successful;
            try
            {
                Socket socket = this._socket;
                if (socket == null)
                {
                    socket = this.GetSocket();
                }
                if (socket == null)
                {
                    is_Successful = false;
                }
                else
                {
                    socket.Send(data);
                    is_Successful = true;
                }
            }
            catch (Exception exception)
            {
                LogFileHelper.LoggerManagerHelp.AddFatal(GetMessage(426), exception);
                is_Successful = false;
            }
            return is_Successful;
        }

        private Socket GetSocket()
        {
            // The socket is stored only after Connect succeeds, so a failed connect leaves _socket
            // null; an existing socket is returned as is, even if its connection has dropped.
            if ((this._socket == null) && (this._NetPrinter != null))
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Parse(this._NetPrinter.IP), this._NetPrinter.RemotePort);
                this._socket = socket;
            }
            return this._socket;
        }

        private static string GetMessage(int id)
        {
            return (string) ResourceLookup.ResourceLookup.GetString(id);
        }

        public object Model
        {
            get
            {
                return this._model;
            }
            set
            {
                // Null and every other type are rejected, so _model and _NetPrinter always refer
                // to the same object.
                if (!(value is M_NetPrinter))
                {
                    throw new Exception(GetMessage(448));
                }
                this._model = value;
                this._NetPrinter = (M_NetPrinter) value;
            }
        }
    }
}

/*
 * Sends print data to a printer over a serial port. The port arrives through the Model setter,
 * which accepts only a SerialPort, and Open, Print and Close then act on that stored port. Text is
 * turned into bytes by PrinterContent.GetByte before the byte overload writes it. Close disposes
 * the port and clears the field, so Open and Print fail until Model is set again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using LogFileHelper;
using CommonHelper;

namespace RenteRa
{
    /// <summary>
    /// 串口打印机
    /// </summary>
    public class SerialPortPrinter : IPrinterHelper
    {
        /// <summary>
        /// 串口
        /// </summary>
        SerialPort _SerialPort;

        object _Model;

        public object Model
        {
            get { return _Model; }
            set
            {
                // A null value also fails this test, so Model cannot be cleared through the
                // setter.
                if ((value is SerialPort) == false)
                {
                    throw new Exception("不是串口");
                }
                _Model = value;
                this._SerialPort = value as SerialPort;

            }
        }

        public bool Open()
        {

            if (_SerialPort != null)
            {
                if (_SerialPort.IsOpen == false)
                {
                    _SerialPort.Open();
                    // Returns the port's state after opening; an exception thrown by Open is not
                    // caught here.
                    return _SerialPort.IsOpen;
                }
                return true;
            }
            return false;

        }

        public bool Print(string data, Encoding _Encode)
        {
            byte[] _Data = PrinterContent.GetByte(data, _Encode);
            return this.Print(_Data);
        }
        public bool Print(byte[] data)
        {
            try
            {
                if (_SerialPort == null)
                {
                    LoggerManagerHelp.AddFatal("无法打开串口,，无法打印");
                    return false;
                }

                // A closed port is replaced by a new SerialPort carrying only the old name and
                // baud rate, so its other settings return to their defaults. Model still returns
                // the old object.
                if (_SerialPort.IsOpen == false)
                {
                    string _PortName = _SerialPort.PortName;
                    int _Baud = _SerialPort.BaudRate;

                    _SerialPort.Close();
                    _SerialPort = new SerialPort();
                    _SerialPort.PortName = _PortName;
                    _SerialPort.BaudRate = _Baud;
                    _SerialPort.Open();
                }

                _SerialPort.Write(data, 0, data.Length);

                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one from the reopen or the write, is logged and turns
                // into a false result.
                LoggerManagerHelp.AddInfo("打印发送异常", ex);
                LoggerManagerHelp.AddInfo($"打印发送异常,打印机{data.ByteToString()}");
                return false;

            }

        }

        public List<string> GetPrinterList()
        {
            List<string> list = new List<string>();
            // These are the serial port names known to the system; whether a printer is attached
            // is not checked.
            string[] _ListValue = SerialPort.GetPortNames();
            list.AddRange(_ListValue);

            return list;
        }

        public bool Close()
        {
            do
            {
                if (_SerialPort == null)
                {
                    break;
                }

                _SerialPort.Close();
            } while (false);



            // Calling Close again once the field is null does nothing and still returns true.
            do
            {
                if (_SerialPort != null)
                {
                    _SerialPort.Dispose();
                }

                _SerialPort = null;
            } while (false);

            return true;
        }
    }
}

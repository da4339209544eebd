/*
 * Defines what a printer backend provides: configuration through Model, opening, sending text or
 * raw bytes, closing, and listing available printers.
 */
using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 打印机(驱动、LPT、网口、串口)
    /// </summary>
    public interface IPrinterHelper
    {
        /// <summary>
        /// 打印机设置：驱动名称/LPT端口名(string)，M_NetPrinter，SerialPort
        /// </summary>
        object Model { get; set; }

        bool Open();

        bool Close();

        bool Print(string data, Encoding _Encode);

        bool Print(byte[] data);

        List<string> GetPrinterList();
    }
}

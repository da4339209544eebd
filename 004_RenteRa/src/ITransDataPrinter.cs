using System.Collections.Generic;
using System.Text;

namespace RenteRa
{
    /// <summary>
    /// 收到发往打印机的数据：data 可修改，isSend=false 时不转发
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="port">数据来源/去向的端口(Socket 或 SerialPort)</param>
    /// <param name="isSend">是否转发给打印机</param>
    public delegate void ReceiveByteHandle(IList<byte> data, object port, out bool isSend);

    /// <summary>
    /// 透传打印机(网口、串口、串口转LPT)
    /// </summary>
    public interface ITransDataPrinter
    {
        event ReceiveByteHandle ReceiveByteEvent;

        bool Start();

        bool Stop();

        bool WriteByte(byte[] bs, bool isCloseStream = true);

        bool WriteByte(string content, Encoding _encode);
    }
}

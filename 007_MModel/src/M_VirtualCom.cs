/*
 * Serializable container pairing two SerialPort objects, one for input and one for output, that
 * together form a virtual port pair.
 */
using System;
using System.IO.Ports;

namespace M_Model
{
    /// <summary>
    /// 虚拟串口对
    /// </summary>
    [Serializable]
    public class M_VirtualCom
    {
        #region 方法

        /// <summary>
        /// 构建
        /// </summary>
        public M_VirtualCom()
        {
            // Both ports are created with SerialPort defaults, so callers set port names and
            // settings before opening them.
            PortIn = new SerialPort();
            PortOut = new SerialPort();
        }
        #endregion

     
        #region 参数
        /// <summary>
        /// 输入串口
        /// </summary>
        public SerialPort PortIn { get; set; }
        /// <summary>
        /// 输出串口
        /// </summary>
        public SerialPort PortOut { get; set; }

     
        #endregion
    }
}

/*
 * Sends raw bytes to a parallel port by opening the device path built from the port name given
 * through Model, writing once and closing the handle. Text is first turned into bytes by
 * PrinterContent.GetByte and then takes the same path. Open and Close keep no connection, so Model
 * must be set to a port name before printing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonHelper;
using Microsoft.Win32.SafeHandles;

namespace RenteRa
{
    /// <summary>
    /// 针对LPT端口的打印机
    /// </summary>
    public class LPTPrinterHelper : IPrinterHelper
    {

        /// <summary>
        /// Port name joined to the device prefix in Print; it stays empty until Model is assigned a
        /// string.
        /// </summary>
        private string _PrinterName = "";
        private object _Model;


        /// <summary>
        /// 打印一段中文
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Print(string data, Encoding _Encode)
        {
            byte[] Content = PrinterContent.GetByte(data, _Encode);
            return Print(Content);
        }

        /// <summary>
        /// 直接打印要输出的内容
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Print(byte[] data)
        {
            string portName;
            portName = _PrinterName;

            int DeviceHandle;
            const uint GENERIC_WRITE = 0x40000000;
            uint SizeOfBytes = 0;

            //返回值为-1表示error.
            DeviceHandle = CommonHelper.LPTWinAPI.CreateFile(@"\\.\" + portName, GENERIC_WRITE, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
            // A failed open, such as an unknown or busy port, returns false before anything is
            // written.
            if (DeviceHandle == -1)
            {
                return false;
            }

            //写入
            CommonHelper.LPTWinAPI.WriteFile(DeviceHandle, data, data.Length, ref SizeOfBytes, IntPtr.Zero);
            CommonHelper.LPTWinAPI.CloseHandle(DeviceHandle);
            // Success depends only on the reported byte count, so 10 bytes sent with 6 reported
            // gives false.
            if (data.Length != SizeOfBytes)
                return false;
            return true;
        }

        /// <summary>
        /// 获取LPT端口列表
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetPrinterList()
        {
            // A fixed list of names that is not read from the system.
            return new List<string>(3) { "LPT1", "LPT2", "LPT3" };
        }

        /// <summary>
        /// 打开端口，获取链接
        /// </summary>
        /// <returns></returns>
        public bool Open()
        {
            // No handle is kept here, because each Print call opens and closes the port itself.
            return true;
        }

        /// <summary>
        /// 关闭端口，释放连接
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            return true;
        }

        public object Model
        {
            get
            {
                return _Model;
            }
            set
            {
                // A value that is not a string throws, and the previous port name and model stay
                // unchanged.
                if (value is string)
                {
                    _PrinterName = (string)value;
                    _Model = value;
                }
                else
                    throw new Exception("打印机端口设置型号错误");

            }
        }


    }
}

/*
 * Sends raw bytes to a Windows printer through its installed driver, found by the printer name
 * given in Model. Print(string) turns text into bytes and hands them to Print(byte[]). That method
 * checks the name is set and asks GetPrinterOnlineState, which queries WMI, whether the printer is
 * online. It then spools the bytes as one RAW document. No handle is kept between calls, so Open
 * only re-checks the online state and Close has nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using LogFileHelper;
using CommonHelper;

namespace RenteRa
{
    /// <summary>
    /// 驱动发送
    /// </summary>
    public class DriverPrinterHelper : IPrinterHelper
    {
        /// <summary>
        /// 打印机名称
        /// </summary>
        string strPrinterName = "";
        /// <summary>
        /// Set only by the Model setter, together with strPrinterName, so after a successful set
        /// both hold the same string.
        /// </summary>
        object _Model = "";
        /// <summary>
        /// 打印字符串数据
        /// </summary>
        /// <param name="data">data</param>
        /// <param name="_Encode">_Encode</param>
        /// <returns>bool</returns>
        public bool Print(string data, System.Text.Encoding _Encode)
        {
            // The encoding is applied by PrinterContent.GetByte, so the exact bytes sent depend on
            // _Encode.
            byte[] dataByte = PrinterContent.GetByte(data, _Encode);
            return Print(dataByte);
        }
        public bool Print(Byte[] data)
        {
            // Fails early, with a fatal log entry, when no name has been set through Model or when
            // the WMI check reports the printer offline or fails.
            String pzPrinterName = strPrinterName;

            if (string.IsNullOrWhiteSpace(pzPrinterName))
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("打印机名称为空");
                return false;
            }
            if (!GetPrinterOnlineState(pzPrinterName))
            {
                LogFileHelper.LoggerManagerHelp.AddFatal("打印机驱动状态获取失败");
                return false;
            }

            Int32 pcWritten = 0;
            IntPtr hPrinter = new System.IntPtr(0);
            CommonHelper.PrinterHookWinAPI.DOCINFOA pd = new CommonHelper.PrinterHookWinAPI.DOCINFOA();
            bool bSuccess = false;
            // The RAW data type makes the spooler pass the bytes to the printer as they are,
            // without driver rendering.
            pd.pDocName = "Spc";
            pd.pDataType = "RAW";

            // 打开打印机
            if (CommonHelper.PrinterHookWinAPI.OpenPrinter(pzPrinterName.Normalize(), ref hPrinter, IntPtr.Zero) == true)
            {
                // 开始写入打印 这里是用RAW
                if (CommonHelper.PrinterHookWinAPI.StartDocPrinter(hPrinter, 1, pd) == true)
                {
                    // Each End or Close call runs only when its matching Start or Open call
                    // succeeded, so the printer handle is released on every path where it was
                    // opened.
                    if (CommonHelper.PrinterHookWinAPI.StartPagePrinter(hPrinter) == true)
                    {
                        // Only WritePrinter sets the result, so a failed open, document start or
                        // page start returns false without writing anything.
                        bSuccess = CommonHelper.PrinterHookWinAPI.WritePrinter(hPrinter, data, data.Length, ref pcWritten);
                        CommonHelper.PrinterHookWinAPI.EndPagePrinter(hPrinter);
                    }
                    CommonHelper.PrinterHookWinAPI.EndDocPrinter(hPrinter);
                }
                CommonHelper.PrinterHookWinAPI.ClosePrinter(hPrinter);
            }
            return bSuccess;
        }

        /// <summary>
        /// Defaults to online, so a printer name with no WMI match, or a blank PrinterState, still
        /// counts as online. Any exception, for example from the WMI connection, gives false.
        /// </summary>
        public bool GetPrinterOnlineState(String printerName)
        {
            // 返回对象
            bool isOnline = true;
            try
            {
                // 缺省状态(在线)
                String status = string.Empty;

                // 取本地打印机   
                ManagementScope scope = new ManagementScope(@"\root\cimv2");
                scope.Connect();
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Printer"))
                using (ManagementObjectCollection printers = searcher.Get())
                {
                    foreach (ManagementObject printer in printers)
                    {
                        // The comparison ignores case and surrounding spaces, so " hp laser "
                        // matches "HP LASER". The first match wins.
                        if (printerName.ToUpper().Trim() != printer["Name"].ToStringNew().ToUpper().Trim())
                        {
                            continue;
                        }
                        else
                        {
                            status = printer["PrinterState"].ToString().ToLower();
                            break;
                        }
                    }
                }

                // 判断状态获取
                if (!string.IsNullOrWhiteSpace(status))
                {
                    // Only a PrinterState of exactly "7" counts as offline; any other value counts
                    // as online.
                    isOnline = !status.Equals("7");
                }
            }
            catch (Exception ex)
            {
                LogFileHelper.LoggerManagerHelp.AddInfo("打印机驱动状态获取失败", ex);
                isOnline = false;
            }

            return isOnline;
        }

        /// <summary>
        /// Lists the name of each printer WMI reports and skips entries without a name. Exceptions
        /// are not caught here.
        /// </summary>
        public List<String> GetPrinterList()
        {
            List<String> pList = new List<string>();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher
                       (@"Select * From Win32_Printer"))
            {
                foreach (ManagementObject printer in searcher.Get())
                {
                    if (printer != null && printer["Name"] != null)
                    {
                        pList.Add(printer["Name"].ToString());
                    }
                }
            }
            return pList;
        }


        /// <summary>
        /// Nothing is opened here; it returns false with no name set, otherwise the current online
        /// state.
        /// </summary>
        public bool Open()
        {
            if (string.IsNullOrWhiteSpace(strPrinterName))
            {
                return false;
            }
            return this.GetPrinterOnlineState(strPrinterName);
        }

        /// <summary>
        /// Always succeeds, since Print closes its own printer handle.
        /// </summary>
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
                // Only strings are accepted. Any other value throws and leaves the previous name
                // and model unchanged.
                if (value is String)
                {
                    strPrinterName = (String)value;
                    _Model = value;
                }
                else
                {
                    throw new Exception("请输入打印机驱动名称");
                }
            }
        }
    }
}

/*
 * Declares the winspool calls for sending raw bytes to an installed printer through the spooler. A
 * print job follows a fixed order: OpenPrinter, StartDocPrinter at level 1 with a DOCINFOA,
 * StartPagePrinter, WritePrinter, EndPagePrinter, EndDocPrinter and ClosePrinter. Skipping an End
 * or Close call leaves the job or handle open. The document calls bind to the ANSI entry points,
 * and the structure's strings are marshalled as ANSI pointers to match.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    /// <summary>
    /// 打印机驱动(后台打印)：winspool 原始数据接口
    /// </summary>
    public class PrinterHookWinAPI
    {
        /// <summary>
        /// 文档信息(DOC_INFO_1)
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            /// <summary>
            /// The document name shown in the printer's queue.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;
            /// <summary>
            /// The spooler data type; "RAW" passes printer command bytes through without driver
            /// processing.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        /// <summary>
        /// On success, hPrinter receives the handle that every later call in the job needs.
        /// </summary>
        [DllImport("winspool.drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, ref IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi)]
        public static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// dwWritten receives the byte count actually accepted, which can be lower than dwCount.
        /// </summary>
        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, ref int dwWritten);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool ClosePrinter(IntPtr hPrinter);
    }
}

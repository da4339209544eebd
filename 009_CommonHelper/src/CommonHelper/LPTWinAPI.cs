/*
 * Declares the kernel32 imports used to open a port as a file, write raw bytes to it and close the
 * handle, in that order. Handles are passed as int rather than IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonHelper
{
    /// <summary>
    /// 并口(LPT)读写：kernel32 文件接口
    /// </summary>
    public class LPTWinAPI
    {
        /// <summary>
        /// With SetLastError, the caller can read the failure reason through
        /// Marshal.GetLastWin32Error right after a failed call.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(int hObject);
    }
}

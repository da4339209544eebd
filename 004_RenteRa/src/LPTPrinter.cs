/*
 * Writes raw bytes to a parallel port or other device path by opening it as a file through
 * kernel32. Open creates an exclusive write handle and records whether that worked. Close releases
 * it, and getStatus probes the port by opening and closing it. SendCommand opens the port if
 * needed, writes the whole buffer in one WriteFile call and then closes the port.
 */
using System;
using System.Runtime.InteropServices;

namespace RenteRa
{
    public class LPTPrinter
    {
        /// <summary>
        /// CreateFile returns INVALID_HANDLE_VALUE, which is -1 as an int, when it fails.
        /// </summary>
        public const int Const_InvalidHandle = -1; 

        private const uint GENERIC_WRITE = 0x40000000;
        private const int OPEN_EXISTING = 3;

        private int _handle;
        /// <summary>
        /// Tracks whether _handle is a live handle, so Close releases it once and Open reuses it.
        /// </summary>
        private bool _opened;
        private String LPTName;



        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(int hObject);
        [DllImport("kernel32.dll")]
        static extern int CreateFile(
        string filename,
        uint DesiredAccess,
        int ShareMode,
        int SecurityAttributes,
        int CreationDisposition,
        int FlagsAndAttributes,
        int hTemplateFile
        );
        [DllImport("kernel32.dll")]
        static extern bool WriteFile(
        int hFile,
        Byte[] lpBuffer,
        int nNumberOfBytesToWrite,
        ref int lpNumberOfBytesWritten,
        int lpOverlapped
        );
       /// <summary>
       /// 构造函数
       /// </summary>
       /// <param name="name">端口名</param>

        public LPTPrinter(string name)
        {
           
            // Both branches start without a handle; the port is opened only later, by Open.
            if (name != "")
            {
                _handle = Const_InvalidHandle;  
                LPTName=name;
            }
            else
            {
                _handle = Const_InvalidHandle;
                LPTName = "";
               
            }
            
        }
        /// <summary>
        /// 关闭打开的端口
        /// </summary>
        /// <returns></returns>
        public bool Close()
        {
            // Safe to call repeatedly: once the port is closed, later calls just return true.
            if (_opened)
            {               
                CloseHandle(_handle);
                _handle = Const_InvalidHandle;
                
                _opened = false;
                
            }            
            return true;
        }
        /// <summary>
        /// 获取连接状态
        /// </summary>
        /// <returns></returns>
        public bool getStatus()
        {
            // This leaves the port closed even if it was open before the call.
            if (!Open()) return false;
            Close();
            return true;
        }
        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>

        public bool Open()
        {
             if (_opened)
             {
                 return true;
             }          

             // Share mode 0 opens the port exclusively, so the open fails while another handle
             // holds it. OPEN_EXISTING never creates a new file.
             _handle = CreateFile( LPTName,
             GENERIC_WRITE,//写方式
             0,            //共享模式 0:独占
             0,          //安全属性
             OPEN_EXISTING,  //创建方式        
             0,  //文件属性
             0);
            _opened = _handle != Const_InvalidHandle;
             
            return _opened;

        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>

        public bool SendCommand(Byte[] cmd)
        {

            int bytesWritten = 0;

            // The result of Open is not used here; the handle check below catches a failed open.
            Open();

            if (_handle == Const_InvalidHandle)
            {
                return false;
            }

            // Null or empty input is rejected after the port is opened, so it is closed again
            // before returning.
            if (cmd == null)
            {
                Close();
                return false;
            }

            if (cmd.Length == 0)
            {
                Close();
                return false;
            }          
            bytesWritten = 0;
            bool bReturn;
            bReturn = WriteFile(_handle, cmd, cmd.Length, ref bytesWritten, 0);
           
                // The port is closed after every write, so each SendCommand opens it anew.
                Close();
           
            return bReturn;
        }


    }
}

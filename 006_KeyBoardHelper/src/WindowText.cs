/*
 * Reads a decimal amount from a child control in another program's window. The GlobalStatic *_Read
 * settings supply the window class, title, optional screen position, position tolerance and child
 * index. WinAPI.FindControl locates the control, and its text goes through CharDeal.OnlyNumber
 * before being parsed. The handle that was found is kept in a static field that every instance
 * shares and overwrites.
 */
using System;
using CommonHelper;
using CommonHelper.SingleClass;
using GlobalParams;

namespace KeyBoardHelper
{
    /// <summary>
    /// 从其他程序的窗口控件读取当前金额(窗口和控件由 GlobalStatic.Form*_Read 设置描述)
    /// </summary>
    public class WindowText
    {
        /// <summary>
        /// 最近一次读取的控件句柄
        /// </summary>
        public static IntPtr handerControl = IntPtr.Zero;

        /// <summary>
        /// 读取设置的控件上的金额，失败返回 false，result 为 -1
        /// </summary>
        public bool ReadValue(out decimal result)
        {
            result = -1;
            handerControl = WinAPI.FindControl(GlobalStatic.FormclassName_Read, GlobalStatic.FormText_Read,
                string.IsNullOrEmpty(GlobalStatic.FormLoaction_Read) ? (System.Drawing.Point?)null : PointHelper.StringToPoint(GlobalStatic.FormLoaction_Read),
                GlobalStatic.FormErrorRange_Read, UtilitySingle.ToInt(GlobalStatic.FormCindex_Read, -1));
            if (handerControl == IntPtr.Zero)
                return false;
            result = CharDeal.OnlyNumber(WinAPI.GetWindowText(handerControl)).ToDecimal(-1);
            // A parsed value of -1 cannot be told apart from a failed parse, so it is also
            // reported as failure.
            return result != -1;
        }
    }
}

/*
 * Reads a money amount from a control in another program's window and finds controls by their
 * displayed text. read locates one control from the Form* settings in GlobalStatic, keeps only its
 * digits and converts them to decimal. search fills the public search_control list, which it
 * clears at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonHelper;
using CommonHelper.SingleClass;
using GlobalParams;
using M_Model;

namespace Helper
{
    /// <summary>
    /// 从其他程序的窗口控件读取金额(窗口和控件由 GlobalStatic.Form* 设置描述)
    /// </summary>
    public class WindowText
    {
        /// <summary>
        /// search 找到的控件：句柄和控件上的文本
        /// </summary>
        public List<M_WindowText> search_control = new List<M_WindowText>();

        /// <summary>
        /// 读取设置的控件上的金额，失败返回 false，money 为 decimal.MinValue
        /// </summary>
        public bool read(out decimal money)
        {
            // The amount is set to decimal.MinValue before any lookup, so every false return
            // leaves money at that value.
            money = decimal.MinValue;
            IntPtr control = WinAPI.FindControl(GlobalStatic.FormclassName, GlobalStatic.FormText,
                string.IsNullOrEmpty(GlobalStatic.FormLoaction) ? (System.Drawing.Point?)null : PointHelper.StringToPoint(GlobalStatic.FormLoaction),
                GlobalStatic.FormErrorRange, UtilitySingle.ToInt(GlobalStatic.FormCindex, -1));
            if (control == IntPtr.Zero)
                return false;
            // A window text with no usable digits fails the conversion and yields
            // decimal.MinValue, and the return value then reports false.
            money = CharDeal.OnlyNumber(WinAPI.GetWindowText(control)).ToDecimal(decimal.MinValue);
            return money != decimal.MinValue;
        }

        /// <summary>
        /// 在窗口 windHandle(为 IntPtr.Zero 时在所有窗口)的控件中查找显示 findText 的控件，结果放在 search_control；
        /// findText 中有多个词(空格分隔)时 extendedOr 为 true 只要有一个词匹配即可，否则要全部匹配
        /// </summary>
        public void search(string findText, bool extendedOr, IntPtr windHandle)
        {
            search_control.Clear();
            // Runs of spaces produce no empty words. A null or blank findText therefore returns
            // with an empty result list.
            string[] words = (findText ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            // With no window handle, every window returned by EnumWindows is searched. Otherwise
            // only the children of the given window are searched.
            List<IntPtr> windows = windHandle == IntPtr.Zero ? WinAPI.EnumWindows() : new List<IntPtr> { windHandle };
            foreach (IntPtr window in windows)
            {
                foreach (IntPtr control in WinAPI.EnumChildWindows(window))
                {
                    string text = WinAPI.GetWindowText(control);
                    // The match is a case-sensitive substring test. For example, with words "12"
                    // and "元", the text "12元" matches in both modes, while "12" alone matches only
                    // when extendedOr is true.
                    if (extendedOr ? words.Any(text.Contains) : words.All(text.Contains))
                        search_control.Add(new M_WindowText { WindHandle = control, FindText = text });
                }
            }
        }
    }
}

/*
 * Locates a child control inside another program's top-level window and reads its text through
 * user32. FindControl enumerates every top-level window and filters each by class name, title and,
 * optionally, top-left position within a tolerance. It then returns the child at a given position
 * in the enumeration list of the first window that passes. GetWindowText sends WM_GETTEXTLENGTH
 * and WM_GETTEXT messages, so it can read controls owned by other processes. The enumeration
 * helpers collect handles into lists during the synchronous native call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonHelper
{
    /// <summary>
    /// user32：查找其他程序的窗口和控件，读取控件上的文本
    /// </summary>
    public static class WinAPI
    {
        private const int WM_GETTEXT = 0x000D;
        private const int WM_GETTEXTLENGTH = 0x000E;

        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindowsNative(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        private static extern bool EnumChildWindowsNative(IntPtr hWndParent, EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        private static extern int GetClassNameNative(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, StringBuilder lParam);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        /// <summary>
        /// 所有顶层窗口
        /// </summary>
        public static List<IntPtr> EnumWindows()
        {
            List<IntPtr> list = new List<IntPtr>();
            // The callback returns true so enumeration continues through every window; the
            // delegate only has to live for this synchronous call.
            EnumWindowsNative(delegate (IntPtr hWnd, IntPtr lParam) { list.Add(hWnd); return true; }, IntPtr.Zero);
            return list;
        }

        /// <summary>
        /// 窗口下的所有子控件(含子控件的子控件)
        /// </summary>
        public static List<IntPtr> EnumChildWindows(IntPtr parent)
        {
            List<IntPtr> list = new List<IntPtr>();
            // The list includes nested descendants in enumeration order, and FindControl's index
            // counts positions in this order.
            EnumChildWindowsNative(parent, delegate (IntPtr hWnd, IntPtr lParam) { list.Add(hWnd); return true; }, IntPtr.Zero);
            return list;
        }

        /// <summary>
        /// 窗口或控件的文本(WM_GETTEXT，可读其他程序的控件)
        /// </summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            // The reported length excludes the terminating null, so the buffer below reserves one
            // extra character.
            int length = SendMessage(hWnd, WM_GETTEXTLENGTH, IntPtr.Zero, null).ToInt32();
            if (length <= 0)
                return string.Empty;
            StringBuilder text = new StringBuilder(length + 1);
            // wParam is the buffer size including the terminator; a shorter value would truncate
            // the text.
            SendMessage(hWnd, WM_GETTEXT, (IntPtr)text.Capacity, text);
            return text.ToString();
        }

        /// <summary>
        /// 窗口类名
        /// </summary>
        public static string GetClassName(IntPtr hWnd)
        {
            StringBuilder name = new StringBuilder(256);
            GetClassNameNative(hWnd, name, name.Capacity);
            return name.ToString();
        }

        /// <summary>
        /// 按类名、标题和位置(误差范围内)找顶层窗口，返回它的第 index 个子控件；找不到返回 IntPtr.Zero
        /// </summary>
        public static IntPtr FindControl(string className, string windowText, Point? location, int errorRange, int index)
        {
            // With neither class nor title given, no window is searched and the method reports not
            // found.
            if (string.IsNullOrEmpty(className) && string.IsNullOrEmpty(windowText))
                return IntPtr.Zero;
            // The first window that passes every filter and has enough children wins. A matching
            // window with too few children is skipped, and the search goes on.
            foreach (IntPtr hWnd in EnumWindows())
            {
                if (!string.IsNullOrEmpty(className) && GetClassName(hWnd) != className)
                    continue;
                if (!string.IsNullOrEmpty(windowText) && GetWindowText(hWnd) != windowText)
                    continue;
                RECT rect;
                // Both the left and top edges must lie within errorRange. With location (100,200)
                // and range 5, a window at (103,198) passes, but one at (107,200) is skipped. A
                // failed GetWindowRect also skips the window.
                if (location.HasValue && (!GetWindowRect(hWnd, out rect)
                    || Math.Abs(rect.Left - location.Value.X) > errorRange || Math.Abs(rect.Top - location.Value.Y) > errorRange))
                    continue;
                List<IntPtr> controls = EnumChildWindows(hWnd);
                // A negative index never matches, so a window with an unset index can only yield
                // IntPtr.Zero.
                if (index >= 0 && index < controls.Count)
                    return controls[index];
            }
            return IntPtr.Zero;
        }
    }
}

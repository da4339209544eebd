using System;

namespace CCWin.Win32
{
    /// <summary>
    /// 窗口消息的返回值。
    /// </summary>
    public static class Result
    {
        public static readonly IntPtr TRUE = new IntPtr(1);
        public static readonly IntPtr FALSE = IntPtr.Zero;
    }

    /// <summary>
    /// 窗口消息。
    /// </summary>
    public static class WM
    {
        public const int PAINT = 0x000F;
        public const int ERASEBKGND = 0x0014;
        public const int NCCALCSIZE = 0x0083;
        public const int NCHITTEST = 0x0084;
        public const int NCPAINT = 0x0085;
    }
}

namespace CCWin.Win32.Const
{
    /// <summary>
    /// Values arrive in the low word of WM_ACTIVATE's wParam, so mask before comparing.
    /// </summary>
    public static class WA
    {
        /// <summary>
        /// 窗口处于非活动状态。
        /// </summary>
        public const int WA_INACTIVE = 0;
        /// <summary>
        /// 窗口是通过除鼠标单击以外的方法（例如，使用键盘选择窗口）激活的。
        /// </summary>
        public const int WA_ACTIVE = 1;
        /// <summary>
        /// 窗口是通过鼠标单击激活的。
        /// </summary>
        public const int WA_CLICKACTIVE = 2;
    }
}

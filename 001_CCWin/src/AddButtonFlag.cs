namespace CCWin
{
    /// <summary>
    /// 自定义系统按钮集合的错误信息。
    /// </summary>
    public static class AddButtonFlag
    {
        public const string NullParam = "参数不能为空。";
        public const string RangeMsg = "索引超出范围。";
        public const string ErrorMsg = "参数必须是 CmSysButton。";
        public const string ArrayParm = "数组不能为空。";
    }
}

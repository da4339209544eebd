namespace M_Model
{
    /// <summary>
    /// 皮肤配置中使用的名称
    /// </summary>
    public static class JsonStatic
    {
        public static class SkinConfig
        {
            public static class Names
            {
                /// <summary>
                /// 字母键的 Tag(随大小写切换)
                /// </summary>
                public const string _Keyboard = "Keyboard";

                /// <summary>
                /// 符号键 Tag 的首字符:Tag = _Normal + 上档字符 + 下档字符
                /// </summary>
                public const string _Normal = "_";
            }
        }
    }
}

using System;

namespace M_Model
{
    /// <summary>
    /// 热键辅助键(与 RegisterHotKey 的 MOD_ 值相同)
    /// </summary>
    [Flags]
    public enum KeyModifiers
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4
    }
}

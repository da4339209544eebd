namespace bK6rgZpg4a7kTUYc6W
{
    /// <summary>
    /// 隐藏字符串表：原文不可得，表中没有数据，每个编号都返回空字符串
    /// </summary>
    internal class n2BshKN9AMIEFUsQXB
    {
        internal static object ejyTiLeP9(int id)
        {
            return string.Empty;
        }
    }
}

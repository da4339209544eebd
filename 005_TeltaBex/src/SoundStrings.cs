/*
 * Provides the string for a numeric id as an object; the id is never consulted.
 */
namespace TeltaBex
{
    /// <summary>
    /// 隐藏字符串表：原文不可得，表中没有数据，每个编号都返回空字符串
    /// </summary>
    internal class SoundStrings
    {
        internal static object GetString(int id)
        {
            return string.Empty;
        }
    }
}

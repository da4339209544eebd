/*
 * The static GetString, the object-returning GetStringObject and the instance indexer all go
 * through one lookup, so they always agree for a given index.
 */
namespace StringTable
{
    /// <summary>
    /// 隐藏字符串表：本项目没有它的数据，每个编号都返回空字符串
    /// </summary>
    public class LookupStrings
    {
        public static string GetString(int index)
        {
            return string.Empty;
        }

        public static object GetStringObject(int index)
        {
            return GetString(index);
        }

        public string this[int index]
        {
            get { return GetString(index); }
        }
    }
}

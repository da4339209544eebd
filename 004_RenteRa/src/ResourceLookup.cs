/*
 * Looks up text by numeric id and returns it typed as object, so callers cast it to string.
 */
namespace ResourceLookup
{
    /// <summary>
    /// 隐藏文本表(无数据)：每个编号都是空串
    /// </summary>
    public static class ResourceLookup
    {
        public static object GetString(int id)
        {
            return string.Empty;
        }
    }
}

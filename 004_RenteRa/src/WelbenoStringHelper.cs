/*
 * Looks up text by numeric id and returns it typed as string.
 */
namespace RenteRa
{
    /// <summary>
    /// 隐藏文本表(无数据)：每个编号都是空串
    /// </summary>
    public static class WelbenoStringHelper
    {
        public static string GetStringInfo(int id)
        {
            return string.Empty;
        }
    }
}

/*
 * Gives callers a lookup of a single setting by node name, delegating to ConfigInfo.
 */
namespace GlobalParams
{
    public static class XmlHelper
    {
        /// <summary>
        /// 读取一个配置项的文本，节点不存在时返回 null
        /// </summary>
        public static string XmlGetPath(string nodeName)
        {
            return ConfigInfo.GetSetUpIniOrNull(nodeName);
        }
    }
}

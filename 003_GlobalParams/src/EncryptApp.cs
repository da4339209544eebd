/*
 * Exposes MD5Decrypt, which returns its input text unchanged without decoding anything.
 */
namespace GlobalParams
{
    /// <summary>
    /// 隐藏的解密：本项目不带解密算法，原样返回
    /// </summary>
    public static class EncryptApp
    {
        public static string MD5Decrypt(string text)
        {
            return text;
        }
    }
}

/*
 * Provides small extension conversions: string to decimal with a fallback, bytes to spaced hex
 * text, null-tolerant ToString, and a dotted-quad IP address check.
 */
using System;
using System.Net;
using System.Text;

namespace CommonHelper
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class Exetension
    {
        /// <summary>
        /// 字符串转金额，失败返回默认值
        /// </summary>
        public static decimal ToDecimal(this string str, decimal _default = 0)
        {
            // decimal.TryParse uses the current culture, so the decimal separator the string must
            // use follows the machine's regional settings.
            decimal value; return decimal.TryParse(str, out value) ? value : _default;
        }

        /// <summary>
        /// 字节数组转十六进制文本，如 "1B 40"
        /// </summary>
        public static string ByteToString(this byte[] data)
        {
            if (data == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
                sb.Append(b.ToString("X2")).Append(' ');
            // Trim drops the trailing space left after the last byte; an empty array gives an
            // empty string.
            return sb.ToString().Trim();
        }

        /// <summary>
        /// null 转为空字符串
        /// </summary>
        public static string ToStringNew(this object obj)
        {
            return obj == null ? string.Empty : obj.ToString();
        }

        /// <summary>
        /// 是否为合法的 IPv4 地址
        /// </summary>
        public static bool CheckIPValidate(this string ip)
        {
            IPAddress address;
            // The four-part check rejects short forms such as "10.1" that IPAddress.TryParse would
            // otherwise accept.
            return !string.IsNullOrWhiteSpace(ip) && ip.Split('.').Length == 4 && IPAddress.TryParse(ip, out address);
        }
    }
}

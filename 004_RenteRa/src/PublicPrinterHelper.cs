/*
 * Formats a byte array as uppercase two-digit hex values, each written after a space.
 */
namespace RenteRa
{
    public class PublicPrinterHelper
    {
        /// <summary>
        /// 字节数组转十六进制字符串
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string GetHexString(byte[] list)
        {
            string result = "";
            for (int i = 0; i < list.Length; i++)
            {
                byte _Value = list[i];
                // For {0x0A, 0xFF} the first pass gives " 0A" and the second " 0A FF", so the
                // result keeps a leading space; an empty array returns an empty string.
                if (string.IsNullOrWhiteSpace(result))
                {
                    result = " " + _Value.ToString("X2");
                }
                else
                {
                    result = result + " " + _Value.ToString("X2");
                }

            }

            return result;

        }
    }
}

/*
 * Spells a decimal amount in uppercase Chinese financial numerals. The integer part is grouped
 * into 亿, 万 and units, and the two fraction digits follow 点. ConvertSum formats the amount and
 * ConvertIntegerPart splits the integer digits into groups of up to four. ExtractNum picks a
 * converter by group length, and ConvertHundreds, ConvertThousands and Convert2Digit build
 * positional text from DigitToChinese, then squeeze runs of 零 with repeated Replace calls. The
 * class has no fields, so calls share no state.
 */
using System;

namespace TeltaBex
{
    public class ConvertMoney
    {
        /// <summary>
        /// Returns "0" above 999999999999.99; otherwise it returns the integer words plus 点 and
        /// both fraction digits, so 12.05 gives 拾贰点零伍 and 0 gives 零点零零.
        /// </summary>
        public string ConvertSum(decimal _money)
        {
            // The "0.00" format always yields two fraction digits, so ConvertDecimalPart gets two
            // digits whenever the text splits on '.'.
            var text = _money.ToString("0.00");
            // The cap keeps the integer part to at most twelve digits, the most that
            // ConvertIntegerPart's 亿 branch handles.
            if (_money > 999999999999.99m)
            {
                return "0";
            }
            var sepDecimalMark = new char[] { '.' };
            string[] parts = text.Split(sepDecimalMark);
            int count = parts.Length;
            string str = string.Empty;
            // With no '.' in the formatted text, the whole text goes to ConvertIntegerPart.
            if (count == 1)
            {
                return ConvertIntegerPart(text);
            }
            str = ConvertIntegerPart(parts[0]);
            str += ConvertDecimalPart(parts[1]);
            return str;
        }

        /// <summary>
        /// 转换整数部分（最多十二位）
        /// </summary>
        /// <param name="digits">整数部分的数字串</param>
        /// <returns></returns>
        private string ConvertIntegerPart(string digits)
        {
            int len = 0;
            string numstr = string.Empty, str = string.Empty;
            len = digits.Length; // 数值长度
            // Groups are taken from the right in fours, so "10000" splits into 壹 and 零, giving
            // 壹万零, which the tail trim below cuts to 壹万.
            if (len <= 4)
            {
                str = ExtractNum(digits);
            }
            else if (len <= 8)
            {
                numstr = digits.Substring(len - 4, 4);
                str = ExtractNum(numstr);
                numstr = digits.Substring(0, len - 4);
                str = ExtractNum(numstr) + "万" + str; // 万元为单位
                str = str.Replace("零零", "零");
            }
            else if (len <= 12)
            {
                // An all-zero inner group comes back as 零 and is folded by the replacements:
                // 100000001 builds 壹亿零万零壹, becomes 壹亿零零壹 and ends as 壹亿零壹.
                numstr = digits.Substring(len - 4, 4);
                str = ExtractNum(numstr);
                numstr = digits.Substring(len - 8, 4);
                str = ExtractNum(numstr) + "万" + str;
                numstr = digits.Substring(0, len - 8);
                str = ExtractNum(numstr) + "亿" + str; // 亿元为单位
                str = str.Replace("零亿", "亿");
                str = str.Replace("零万", "零");
                // Replace does not rescan its own output, so 零零零 needs two passes to reach a
                // single 零.
                str = str.Replace("零零", "零");
                str = str.Replace("零零", "零");
            }

            // Drops a 零 left after a unit at the end, which happens when the low group is all
            // zeros, e.g. 100000000 arrives here as 壹亿零.
            int strLen = str.Length;
            if (strLen < 2)
                return str;
            string tail = str.Substring(strLen - 2, 2);
            if (tail == "佰零")
                str = str.Substring(0, strLen - 2) + "佰";
            else if (tail == "仟零")
                str = str.Substring(0, strLen - 2) + "仟";
            else if (tail == "万零")
                str = str.Substring(0, strLen - 2) + "万";
            else if (tail == "亿零")
                str = str.Substring(0, strLen - 2) + "亿";
            return str;
        }

        #region 小数部分
        /// <summary>
        /// 小数部分逐位转换
        /// </summary>
        /// <param name="digits"></param>
        /// <returns></returns>
        private string ConvertDecimalPart(string digits)
        {
            // ConvertSum passes the two fraction digits, and each is read out after 点, e.g. "50"
            // gives 点伍零; a single digit would return without 点.
            int len = digits.Length; // 数值长度
            string digit = string.Empty, rtnstr = "点";
            if (len == 1)
                return DigitToChinese(digits);
            digit = digits.Substring(0, 1);
            rtnstr += DigitToChinese(digit);
            digit = digits.Substring(1, 1);
            rtnstr += DigitToChinese(digit);
            return rtnstr;
        }
        #endregion

        #region 四位以内整数
        /// <summary>
        /// 按位数转换不超过四位的整数
        /// </summary>
        /// <param name="digits"></param>
        /// <returns></returns>
        private string ExtractNum(string digits)
        {
            // Lengths outside one to four, including empty, match no case and yield an empty
            // string.
            int len = digits.Length;
            string rtnstr = string.Empty;
            switch (len)
            {
                case 1:
                    rtnstr = DigitToChinese(digits);
                    break;
                case 2:
                    rtnstr = Convert2Digit(digits);
                    break;
                case 3:
                    rtnstr = ConvertHundreds(digits);
                    break;
                case 4:
                    rtnstr = ConvertThousands(digits);
                    break;
            }
            // Drops the leading 壹 of a two-digit group, so 12 reads 拾贰 and 120000 reads 拾贰万.
            if (len == 2)
                rtnstr = rtnstr.Replace("壹拾", "拾");
            // Trims 零 left by zero low digits, but keeps a lone 零 from an all-zero group so
            // ConvertIntegerPart can fold it.
            if (rtnstr.Length > 1)
                rtnstr = rtnstr.TrimEnd('零');
            return rtnstr;
        }

        /// <summary>
        /// 三位数转换
        /// </summary>
        /// <param name="digits"></param>
        /// <returns></returns>
        private string ConvertHundreds(string digits)
        {
            string hundreds = string.Empty, tens = string.Empty, ones = string.Empty;
            string rtnstr = string.Empty;
            bool sFlag = false;
            char charTemp;
            string strValue;
            hundreds = digits.Substring(0, 1);
            tens = digits.Substring(1, 1);
            ones = digits.Substring(2, 1);
            // Every digit is written with its unit first, e.g. "105" gives 壹佰零拾伍, which the
            // replacements below turn into 壹佰零伍.
            rtnstr += DigitToChinese(hundreds) + "佰";
            rtnstr += DigitToChinese(tens) + "拾";
            rtnstr += DigitToChinese(ones);
            // Stays true only when every digit after the first is 0; with a nonzero first digit
            // all 零 are then removed, so "100" ends as 壹佰 rather than 壹佰零.
            sFlag = true; // 首位之后全为零
            if (digits.Length > 1)
            {
                strValue = digits.Substring(1);
                for (int i = 0; i < strValue.Length; i++)
                {
                    charTemp = strValue[i];
                    if (charTemp != '0')
                        sFlag = false;
                }
            }
            rtnstr = rtnstr.Replace("零佰", "零");
            rtnstr = rtnstr.Replace("零拾", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            if (sFlag && digits[0] != '0')
                rtnstr = rtnstr.Replace("零", "");
            return rtnstr;
        }

        /// <summary>
        /// 四位数转换
        /// </summary>
        /// <param name="digits"></param>
        /// <returns></returns>
        private string ConvertThousands(string digits)
        {
            string thousands = string.Empty, hundreds = string.Empty, tens = string.Empty, ones = string.Empty;
            string rtnstr = string.Empty;
            bool SpecialFlag = false;
            char charTemp;
            string strValue;
            thousands = digits.Substring(0, 1);
            hundreds = digits.Substring(1, 1);
            tens = digits.Substring(2, 1);
            ones = digits.Substring(3, 1);
            // Follows the same pattern as ConvertHundreds with a 仟 place, e.g. "1005" goes from
            // 壹仟零佰零拾伍 to 壹仟零零伍 to 壹仟零伍.
            rtnstr += DigitToChinese(thousands) + "仟";
            rtnstr += DigitToChinese(hundreds) + "佰";
            rtnstr += DigitToChinese(tens) + "拾";
            rtnstr += DigitToChinese(ones);
            rtnstr = rtnstr.Replace("零仟", "零");
            rtnstr = rtnstr.Replace("零佰", "零");
            rtnstr = rtnstr.Replace("零拾", "零");
            // Three passes are needed because the merged output is not rescanned: "0000" gives
            // 零零零零, which shrinks to 零零 and then 零, and the leading 0 keeps the flag below from
            // erasing it.
            rtnstr = rtnstr.Replace("零零", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            SpecialFlag = true; // 首位之后全为零
            if (digits.Length > 1)
            {
                strValue = digits.Substring(1);
                for (int i = 0; i < strValue.Length; i++)
                {
                    charTemp = strValue[i];
                    if (charTemp != '0')
                        SpecialFlag = false;
                }
            }
            if (SpecialFlag && digits[0] != '0')
                rtnstr = rtnstr.Replace("零", "");
            return rtnstr;
        }
        #endregion

        #region 两位数及单个数字
        /// <summary>
        /// 两位数转换
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string Convert2Digit(string str)
        {
            string x = string.Empty, y = string.Empty;
            // Writes tens then ones, so "10" gives 壹拾 (which ExtractNum shortens to 拾), "05" gives
            // 零伍 and "00" gives 零.
            x = str.Substring(1, 1);
            y = DigitToChinese(str.Substring(0, 1)) + "拾";
            y += DigitToChinese(x);
            y = y.Replace("零拾", "零");
            y = y.Replace("零零", "零");
            y = y.Replace("拾零", "拾");
            return y;
        }

        /// <summary>
        /// 单个数字转中文
        /// </summary>
        /// <param name="digit"></param>
        /// <returns></returns>
        private string DigitToChinese(string digit)
        {
            string chinese = string.Empty;
            // Maps one ASCII digit to its financial numeral; any other string, such as a sign
            // character, yields an empty string.
            switch (digit)
            {
                case "0":
                    chinese = "零";
                    break;
                case "1":
                    chinese = "壹";
                    break;
                case "2":
                    chinese = "贰";
                    break;
                case "3":
                    chinese = "叁";
                    break;
                case "4":
                    chinese = "肆";
                    break;
                case "5":
                    chinese = "伍";
                    break;
                case "6":
                    chinese = "陆";
                    break;
                case "7":
                    chinese = "柒";
                    break;
                case "8":
                    chinese = "捌";
                    break;
                case "9":
                    chinese = "玖";
                    break;
            }
            return chinese;
        }
        #endregion
    }
}

using System;

namespace TeltaBex
{
    public class ConvertMoney
    {
        public string ConvertSum(decimal _money)
        {
            var temp = _money.ToString("0.00");
            if (_money > 999999999999.99m)
            {
                return "0";
            }
            var sepDecimalMark = new char[] { '.' };
            string[] temp2 = temp.Split(sepDecimalMark);
            int count = temp2.Length;
            string str = string.Empty;
            if (count == 1)
            {
                return Convert2Decimal(temp);
            }
            str = Convert2Decimal(temp2[0]);
            str += ConvertDecimalPart(temp2[1]);
            return str;
        }

        /// <summary>
        /// 转换整数部分（最多十二位）
        /// </summary>
        /// <param name="o">整数部分的数字串</param>
        /// <returns></returns>
        private string Convert2Decimal(string o)
        {
            int len = 0;
            string numstr = string.Empty, str = string.Empty;
            len = o.Length; // 数值长度
            if (len <= 4)
            {
                str = ExtractNum(o);
            }
            else if (len <= 8)
            {
                numstr = o.Substring(len - 4, 4);
                str = ExtractNum(numstr);
                numstr = o.Substring(0, len - 4);
                str = ExtractNum(numstr) + "万" + str; // 万元为单位
                str = str.Replace("零零", "零");
            }
            else if (len <= 12)
            {
                numstr = o.Substring(len - 4, 4);
                str = ExtractNum(numstr);
                numstr = o.Substring(len - 8, 4);
                str = ExtractNum(numstr) + "万" + str;
                numstr = o.Substring(0, len - 8);
                str = ExtractNum(numstr) + "亿" + str; // 亿元为单位
                str = str.Replace("零亿", "亿");
                str = str.Replace("零万", "零");
                str = str.Replace("零零", "零");
                str = str.Replace("零零", "零");
            }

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
        /// <param name="o"></param>
        /// <returns></returns>
        private string ConvertDecimalPart(string o)
        {
            int len = o.Length; // 数值长度
            string x = string.Empty, rtnstr = "点";
            if (len == 1)
                return DigitToChinese(o);
            x = o.Substring(0, 1);
            rtnstr += DigitToChinese(x);
            x = o.Substring(1, 1);
            rtnstr += DigitToChinese(x);
            return rtnstr;
        }
        #endregion

        #region 四位以内整数
        /// <summary>
        /// 按位数转换不超过四位的整数
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string ExtractNum(string o)
        {
            int len = o.Length;
            string rtnstr = string.Empty;
            switch (len)
            {
                case 1:
                    rtnstr = DigitToChinese(o);
                    break;
                case 2:
                    rtnstr = Convert2Digit(o);
                    break;
                case 3:
                    rtnstr = ConvertHundreds(o);
                    break;
                case 4:
                    rtnstr = ConvertThousands(o);
                    break;
            }
            if (len == 2)
                rtnstr = rtnstr.Replace("壹拾", "拾");
            if (rtnstr.Length > 1)
                rtnstr = rtnstr.TrimEnd('零');
            return rtnstr;
        }

        /// <summary>
        /// 三位数转换
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string ConvertHundreds(string o)
        {
            string x = string.Empty, y = string.Empty, z = string.Empty;
            string rtnstr = string.Empty;
            bool sFlag = false;
            char charTemp;
            string strValue;
            x = o.Substring(0, 1);
            y = o.Substring(1, 1);
            z = o.Substring(2, 1);
            rtnstr += DigitToChinese(x) + "佰";
            rtnstr += DigitToChinese(y) + "拾";
            rtnstr += DigitToChinese(z);
            sFlag = true; // 首位之后全为零
            if (o.Length > 1)
            {
                strValue = o.Substring(1);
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
            if (sFlag && o[0] != '0')
                rtnstr = rtnstr.Replace("零", "");
            return rtnstr;
        }

        /// <summary>
        /// 四位数转换
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        private string ConvertThousands(string o)
        {
            string x = string.Empty, y = string.Empty, z = string.Empty, aa = string.Empty;
            string rtnstr = string.Empty;
            bool SpecialFlag = false;
            char charTemp;
            string strValue;
            x = o.Substring(0, 1);
            y = o.Substring(1, 1);
            z = o.Substring(2, 1);
            aa = o.Substring(3, 1);
            rtnstr += DigitToChinese(x) + "仟";
            rtnstr += DigitToChinese(y) + "佰";
            rtnstr += DigitToChinese(z) + "拾";
            rtnstr += DigitToChinese(aa);
            rtnstr = rtnstr.Replace("零仟", "零");
            rtnstr = rtnstr.Replace("零佰", "零");
            rtnstr = rtnstr.Replace("零拾", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            rtnstr = rtnstr.Replace("零零", "零");
            SpecialFlag = true; // 首位之后全为零
            if (o.Length > 1)
            {
                strValue = o.Substring(1);
                for (int i = 0; i < strValue.Length; i++)
                {
                    charTemp = strValue[i];
                    if (charTemp != '0')
                        SpecialFlag = false;
                }
            }
            if (SpecialFlag && o[0] != '0')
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
        /// <param name="o"></param>
        /// <returns></returns>
        private string DigitToChinese(string o)
        {
            string x = string.Empty;
            switch (o)
            {
                case "0":
                    x = "零";
                    break;
                case "1":
                    x = "壹";
                    break;
                case "2":
                    x = "贰";
                    break;
                case "3":
                    x = "叁";
                    break;
                case "4":
                    x = "肆";
                    break;
                case "5":
                    x = "伍";
                    break;
                case "6":
                    x = "陆";
                    break;
                case "7":
                    x = "柒";
                    break;
                case "8":
                    x = "捌";
                    break;
                case "9":
                    x = "玖";
                    break;
            }
            return x;
        }
        #endregion
    }
}

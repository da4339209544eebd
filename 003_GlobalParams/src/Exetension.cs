/*
 * Extension helpers turn loosely typed values into ints, decimals, dates, strings and colors,
 * returning 0, a caller default, DateTime.MinValue, an empty string or null when input is null or
 * does not parse. The hotkey helpers convert an M_HotKey to and from text made of WinForms key
 * names joined by "+" or "=". GetKeysChar splits that text and matches each piece to a Keys name
 * through HotKeyStrToKeys. ConvertHotKey then sorts the keys into modifier and main key with
 * IsKeyModifiers and GetKeyModifier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using M_Model;

namespace GlobalParams
{
    public static class Exetension
    {
        public static int ObjectToInt(this object obj)
        {
            if (obj == null)
            {
                return 0;
            }

            // The ToString text is parsed, so 5.0m gives "5.0", fails the int parse and returns 0;
            // with no second argument C# picks the one-parameter ToIntGlobal overload.
            return obj.ToString().ToIntGlobal();
        }

        /// <summary>
        /// Uses the current culture's number format; null or failing text returns d, so
        /// "abc".ObjectToDecimal(1) gives 1.
        /// </summary>
        public static decimal ObjectToDecimal(this object obj, decimal d = 0)
        {
            if (obj == null)
            {
                return d;
            }

            string str = obj.ToStringNewG();

            decimal result;

            bool parsed = decimal.TryParse(str, out result);
            if (parsed)
            {
                return result;
            }
            else
            {
                //转出错误返回默认值
                result = d;
            }

            return d;
        }

        /// <summary>
        /// Null becomes an empty string, so the converters here can call it on any value without a
        /// null check.
        /// </summary>
        public static string ToStringNewG(this object obj)
        {
            if (obj == null)
            {
                return "";
            }

            return obj.ToString();
        }

        public static string ToStringGlobal(object obj)
        {
            return obj.ToStringNewG();
        }

        /// <summary>
        /// Null or text that DateTime.TryParse rejects under the current culture yields
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime ToDateTime(this object obj)
        {
            if (obj == null)
            {
                return DateTime.MinValue;
            }

            string dateString = obj.ToStringNewG();

            DateTime result;

            bool parsed = DateTime.TryParse(dateString, out result);
            if (parsed)
            {
                return result;
            }
            else
            {
                result = DateTime.MinValue;
            }

            return result;
        }

        // 扩展方法：将字符串转换为整数数值
        public static int ToIntGlobal(this string str)
        {
            int result;

            // TryParse fails on null, empty, "1.5" and out-of-range text such as "3000000000", and
            // each of these gives 0.
            bool parsed = int.TryParse(str, out result);
            if (parsed)
            {
                return result;
            }
            else
            {
                result = 0;
            }

            return result;
        }

        // 扩展方法：将字符串转换为整数数值
        public static int ToIntGlobal(this string str, int _default = 0)
        {
            int result;

            // Same parse, but failure returns _default, so "x".ToIntGlobal(-1) gives -1.
            bool parsed = int.TryParse(str, out result);
            if (parsed)
            {
                return result;
            }
            else
            {
                result = _default;
            }

            return result;
        }

        /// <summary>
        /// 获取热键字符
        /// </summary>
        /// <param name="_hotKey"></param>
        /// <returns></returns>
        public static string GetHotKeyChar(this M_HotKey _hotKey)
        {
            // KeyModifier decides whether a modifier is shown, but the name printed is
            // RealKeyModifier's, so ControlKey with A gives "ControlKey+A", which ConvertHotKey
            // reads back.
            string result = @"";

            if (_hotKey.KeyModifier != KeyModifiers.None)
            {
                result = _hotKey.RealKeyModifier.ToString();
            }

            if (_hotKey.Key != Keys.None)
            {
                if (!string.IsNullOrWhiteSpace(result))
                {
                    result = result + "+" + _hotKey.Key;
                }
                else
                {
                    result = _hotKey.Key.ToString();
                }
            }

            return result;
        }

        public static M_HotKey ConvertHotKey(this string str)
        {
            // Later parts overwrite earlier ones, so only the last modifier and the last other key
            // survive; an unknown part becomes Keys.None and lands in Key, so "Ctrl+A+Foo" ends
            // with Key None.
            M_HotKey hotKey = new M_HotKey();

            List<Keys> keyslist = GetKeysChar(str);

            foreach (Keys k in keyslist)
            {
                if (k.IsKeyModifiers())
                {
                    hotKey.RealKeyModifier = k;
                    hotKey.KeyModifier = k.GetKeyModifier();
                }

                if (!k.IsKeyModifiers())
                {
                    hotKey.Key = k;
                }
            }

            return hotKey;
        }

        /// <summary>
        /// 字符串当数值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<Keys> GetKeysChar(this string str)
        {
            List<Keys> keys = new List<Keys>();
            // "+" and "=" both separate parts and empty pieces are dropped, so "Ctrl++A" yields
            // two keys.
            string[] parts = str.Split(new string[] { "=", "+" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string t in parts)
            {
                Keys key = HotKeyStrToKeys(t);

                keys.Add(key);
            }

            return keys;
        }

        public static string GetHotKeyCode(this M_HotKey _hotKey)
        {
            // Writes numeric enum values, so ControlKey with A gives "17=65".
            return (int)_hotKey.RealKeyModifier + "=" + (int)_hotKey.Key;
        }

        /// <summary>
        /// 热键字符转换成按键
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        private static Keys HotKeyStrToKeys(object d)
        {
            string txt;

            if (string.IsNullOrWhiteSpace((string)d))
            {
                return Keys.None;
            }
            else
            {
                ///////winform键值转换
                txt = ((string)d).ToUpper().Trim();

                // "CTRL" is not a Keys name, so it is rewritten to match the Keys.Control modifier
                // flag.
                if (txt == "CTRL".ToUpper())
                {
                    txt = "CONTROL";
                }

                // Compares each value's upper-cased ToString name; values sharing a number print a
                // single name, so another spelling of that value may not match and gives
                // Keys.None.
                foreach (var element in Enum.GetValues(typeof(Keys)))
                { // Enum.GetValues() 默认返回 Array 类型
                    if (((Keys)element).ToString().ToUpper().Trim() == txt)
                    {
                        return (Keys)element;
                    }
                }
                return Keys.None;
            }
        }

        public static KeyModifiers GetKeyModifiers(this string _txt)
        {
            string ktxt;

            foreach (int k in Enum.GetValues(typeof(KeyModifiers)))
            {
                ktxt = Enum.GetName(typeof(KeyModifiers), k).ToUpper();

                // Member names are upper-cased but _txt is not, so only input like "SHIFT"
                // matches; "Shift" returns None.
                if (ktxt == _txt)
                {
                    return (KeyModifiers)k;
                }
            }

            return KeyModifiers.None;
        }

        public static bool IsKeyModifiers(this Keys _key)
        {
            // The Alt flag is the only Alt entry, so a Menu key counts as a main key, not a
            // modifier.
            if (_key == Keys.Control) { return true; }
            else if (_key == Keys.Shift) { return true; }
            else if (_key == Keys.Alt) { return true; }

            else if (_key == Keys.RControlKey) { return true; }
            else if (_key == Keys.RShiftKey) { return true; }

            else if (_key == Keys.LShiftKey) { return true; }
            else if (_key == Keys.LControlKey) { return true; }

            else if (_key == Keys.ControlKey) { return true; }
            else if (_key == Keys.ShiftKey) { return true; }
            return false;
        }

        public static KeyModifiers GetKeyModifier(this Keys _key)
        {
            // Every key IsKeyModifiers accepts maps to Control, Shift or Alt here, so
            // ConvertHotKey pairs each stored modifier key with a non-None KeyModifiers.
            if (_key == Keys.Control) { return KeyModifiers.Control; }
            else if (_key == Keys.LControlKey) { return KeyModifiers.Control; }
            else if (_key == Keys.ControlKey) { return KeyModifiers.Control; }

            else if (_key == Keys.Shift) { return KeyModifiers.Shift; }
            else if (_key == Keys.LShiftKey) { return KeyModifiers.Shift; }
            else if (_key == Keys.RControlKey) { return KeyModifiers.Control; }
            else if (_key == Keys.RShiftKey) { return KeyModifiers.Shift; }
            else if (_key == Keys.ShiftKey) { return KeyModifiers.Shift; }

            else if (_key == Keys.Alt) { return KeyModifiers.Alt; }

            else
            {
                return KeyModifiers.None;
            }
        }

        /// <summary>
        /// 转换成颜色数值
        /// </summary>
        /// <param name="_str"></param>
        /// <returns></returns>
        public static Color? ToColor(this string _str)
        {
            if (string.IsNullOrWhiteSpace(_str))
            {
                return null;
            }

            // Any mix of "=", "==" and "|" separates the channels, so "255=128|0" gives (255, 128,
            // 0); any part count other than three returns null.
            var parts = _str.Split(new[] { "=", "==", "|" }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3)
            {
                return null;
            }
            else
            {
                int[] rgb = new int[3];
                for (int i = 0; i < parts.Length; i++)
                {
                    // Unparseable parts become 0, and the byte cast keeps the low 8 bits in an
                    // unchecked context, so 300 becomes 44 and -1 becomes 255.
                    rgb[i] = (byte)parts[i].ToIntGlobal();
                }

                // The three-argument FromArgb sets alpha to 255, giving an opaque color.
                return Color.FromArgb(rgb[0], rgb[1], rgb[2]);
            }
        }
    }
}

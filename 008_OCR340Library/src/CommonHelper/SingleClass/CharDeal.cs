/*
 * Trims the text, then keeps only its digits and decimal points in their original order.
 */
using System;

namespace CommonHelper.SingleClass
{
    public class CharDeal
    {
        public static string OnlyNumber(string text)
        {
            string result = "";

            string tempText = text.Trim();
            for (int i = 0; i < tempText.Length; i++)
            {
                char tempChar = tempText[i];
                // Example: " 12a.3b" gives "12.3"; every dot is kept, so "1.2.3" stays "1.2.3".
                if ("0123456789.".IndexOf(tempChar.ToString()) > -1)
                {
                    result += tempChar;
                }
            }

            return result;
        }
    }
}

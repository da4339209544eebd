/*
 * OnlyNumber keeps only the digits and the decimal point, dropping signs, units, whitespace and
 * thousands commas. Text without digits gives an empty string.
 */
using CommonHelper.SingleClass;
using Xunit;

namespace Tests.OCR340Library
{
    public class CharDealTests
    {
        [Theory]
        [InlineData(" ¥36.80 元\n", "36.80")]
        [InlineData("合计：1,234.5", "1234.5")]
        [InlineData("无", "")]
        public void OnlyNumberKeepsDigitsAndPoint(string text, string expected)
        {
            Assert.Equal(expected, CharDeal.OnlyNumber(text));
        }
    }
}

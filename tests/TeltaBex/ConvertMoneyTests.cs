/*
 * Checks that ConvertMoney.ConvertSum writes a decimal amount in Chinese upper-case numerals as
 * the integer part, "点" and exactly two decimal digits, and that Convert2Digit reads a two-digit
 * string on its own.
 */
using TeltaBex;
using Xunit;

namespace Tests.TeltaBex
{
    public class ConvertMoneyTests
    {
        /// <summary>
        /// A leading one-ten drops 壹 only at the very start of the amount (10 gives 拾, 100010 gives
        /// 拾万零壹拾), zero runs collapse to one 零, and amounts of a trillion or more are expected to
        /// give "0".
        /// </summary>
        [Theory]
        [InlineData("0", "零点零零")]
        [InlineData("1234.56", "壹仟贰佰叁拾肆点伍陆")]
        [InlineData("10", "拾点零零")]
        [InlineData("11", "拾壹点零零")]
        [InlineData("50.5", "伍拾点伍零")]
        [InlineData("101", "壹佰零壹点零零")]
        [InlineData("110", "壹佰壹拾点零零")]
        [InlineData("1010", "壹仟零壹拾点零零")]
        [InlineData("1100", "壹仟壹佰点零零")]
        [InlineData("10001", "壹万零壹点零零")]
        [InlineData("100000", "拾万点零零")]
        [InlineData("100010", "拾万零壹拾点零零")]
        [InlineData("11000000", "壹仟壹佰万点零零")]
        [InlineData("12345678.9", "壹仟贰佰叁拾肆万伍仟陆佰柒拾捌点玖零")]
        [InlineData("100000000", "壹亿点零零")]
        [InlineData("100001000", "壹亿零壹仟点零零")]
        [InlineData("100100000", "壹亿零壹拾万点零零")]
        [InlineData("1010101010", "拾亿壹仟零壹拾万壹仟零壹拾点零零")]
        [InlineData("123456789012.34", "壹仟贰佰叁拾肆亿伍仟陆佰柒拾捌万玖仟零壹拾贰点叁肆")]
        [InlineData("999999999999.99", "玖仟玖佰玖拾玖亿玖仟玖佰玖拾玖万玖仟玖佰玖拾玖点玖玖")]
        [InlineData("1000000000000", "0")]
        public void ConvertSumReadsTheAmountInUpperCaseNumerals(string amount, string expected)
        {
            // The invariant culture makes "." the decimal point whatever the machine's culture is.
            Assert.Equal(expected, new ConvertMoney().ConvertSum(decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Theory]
        [InlineData("10", "壹拾")]
        [InlineData("05", "零伍")]
        [InlineData("25", "贰拾伍")]
        public void Convert2DigitReadsTwoDigits(string digits, string expected)
        {
            // Unlike ConvertSum, a leading 1 keeps 壹 and a leading 0 is read as 零.
            Assert.Equal(expected, new ConvertMoney().Convert2Digit(digits));
        }
    }
}

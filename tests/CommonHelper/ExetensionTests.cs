/*
 * ToDecimal parses plain numeric text and returns the given default, -1 here, for empty text or
 * for a number followed by other characters.
 */
using CommonHelper;
using Xunit;

namespace Tests.CommonHelper
{
    public class ExetensionTests
    {
        [Theory]
        [InlineData("36.80", 36.80)]
        [InlineData("", -1)]
        [InlineData("36.80元", -1)]
        public void ToDecimalFallsBackToTheDefault(string text, double expected)
        {
            Assert.Equal((decimal)expected, text.ToDecimal(-1));
        }
    }
}

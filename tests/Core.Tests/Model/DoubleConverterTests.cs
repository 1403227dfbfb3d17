/*
 * Checks that ToExactString writes every decimal digit of a double with no exponent or trailing
 * zeros, keeps the sign, and returns NaN as its text.
 */
using System.Globalization;
using Calc.Core.Model;
using Xunit;

namespace Calc.Core.Tests.Model
{
    public class DoubleConverterTests
    {
        [Theory]
        [InlineData(0.1, "0.1000000000000000055511151231257827021181583404541015625")]
        [InlineData(-2.5, "-2.5")]
        [InlineData(8.0, "8")]
        [InlineData(1e20, "100000000000000000000")]
        [InlineData(0.0, "0")]
        [InlineData(double.NaN, "NaN")]
        public void ToExactString_GivesEveryDigit(double value, string expected)
        {
            Assert.Equal(expected, DoubleConverter.ToExactString(value));
        }

        [Fact]
        public void ToExactString_ExpandsSubnormals()
        {
            // double.Epsilon is 2^-1074, so the mantissa 1 is multiplied by 5^1074 and padded to
            // 1075 digits; inserting the point leaves "0." plus 1074 digits, 1076 characters,
            // which parse back to the same double.
            var digits = DoubleConverter.ToExactString(double.Epsilon);

            Assert.StartsWith("0.000", digits);
            Assert.Equal(double.Epsilon, double.Parse(digits, CultureInfo.InvariantCulture));
            Assert.Equal(1076, digits.Length);
        }
    }
}

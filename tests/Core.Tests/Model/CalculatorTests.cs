/*
 * Exercises Calculator end to end through its text results, syntax and evaluation error messages,
 * the "ans" accumulator, and the history text and browsing. xUnit makes a fresh class instance per
 * test, so each test starts with its own ReverseHistory calculator holding an empty history and an
 * accumulator of zero.
 */
using System;
using System.Globalization;
using Calc.Core.Model;
using Xunit;

namespace Calc.Core.Tests.Model
{
    public class CalculatorTests
    {
        private readonly Calculator _calculator = new Calculator(CalculatorType.ReverseHistory);

        /// <summary>
        /// "-2^2" giving -4 shows unary minus binding looser than ^, and "2*-3^2+1" traces as
        /// 2*-(9)+1 = -17; "1/3" and "pi" show results cut to twelve significant digits, and empty
        /// input gives empty text.
        /// </summary>
        [Theory]
        [InlineData("1+2*3", "7")]
        [InlineData("2^3^2", "64")]
        [InlineData("-2^2", "-4")]
        [InlineData("(1+2)*3", "9")]
        [InlineData("2*(-(3-1))", "-4")]
        [InlineData("2*-3^2+1", "-17")]
        [InlineData(" 1 +\t2 ", "3")]
        [InlineData("pi", "3.14159265359")]
        [InlineData("π", "3.14159265359")]
        [InlineData("tau/τ+phi*0+φ*0+e*0", "1")]
        [InlineData("5/2", "2.5")]
        [InlineData("1/3", "0.333333333333")]
        [InlineData("10^16", "∞")]
        [InlineData("-10^16", "-10000000000000000")]
        [InlineData("", "")]
        public void Calculate_EvaluatesExpressions(string input, string expected)
        {
            Assert.Equal(expected, _calculator.Calculate(input));
        }

        /// <summary>
        /// A lone operator or a blank string yields the bare "Syntax Error", while a space-only
        /// input differs from the empty input that returns "".
        /// </summary>
        [Theory]
        [InlineData("x", "Syntax Error: 'x' is not valid")]
        [InlineData("1$2", "Syntax Error: Invalid Character")]
        [InlineData("(1+2", "Syntax Error: Parentheses not closed.")]
        [InlineData("1+2)", "Syntax Error: Parentheses not opened.")]
        [InlineData("*", "Syntax Error")]
        [InlineData(" ", "Syntax Error")]
        public void Calculate_ReportsSyntaxErrors(string input, string expected)
        {
            Assert.Equal(expected, _calculator.Calculate(input));
        }

        /// <summary>
        /// Only the "Error: " prefix is fixed here; the message after it is not checked.
        /// </summary>
        [Theory]
        [InlineData("1/0")]
        [InlineData("10^30")]
        [InlineData("(0-1)^0.5")]
        public void Calculate_ReportsEvaluationErrors(string input)
        {
            Assert.StartsWith("Error: ", _calculator.Calculate(input));
        }

        [Fact]
        public void Calculate_KeepsThePointUnderACommaCulture()
        {
            // Changing CurrentCulture is restored in finally so a failed assertion cannot leave
            // de-DE, whose comma decimal separator would change later tests on the same thread.
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("2.25", _calculator.Calculate("1.5^2"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Accumulator_ChangesOnlyOnSuccess()
        {
            // Trace: ans starts at 0; "6" sets it to 6, the failing "1/0" and "x" leave it there,
            // so ans+1 gives 7 and, since Calculate itself stores each success, the next ans+1
            // gives 8.
            Assert.Equal("0", _calculator.Calculate("ans"));
            _calculator.Calculate("6");
            _calculator.Calculate("1/0");
            _calculator.Calculate("x");

            Assert.Equal("7", _calculator.Calculate("ans+1"));
            Assert.Equal("8", _calculator.Calculate("ans+1"));
        }

        [Fact]
        public void CalculateNumber_ThrowsInsteadOfReturningText()
        {
            // CalculateNumber lets the exception out where Calculate turns the same failure into
            // text.
            Assert.Throws<InvalidSyntaxException>(() => _calculator.CalculateNumber("2*("));
            Assert.Throws<DivideByZeroException>(() => _calculator.CalculateNumber("1/0"));
        }

        [Fact]
        public void CalculateAndRecord_AddsNewestFirstAndEmptyInputRepeatsNewest()
        {
            // Trace: the first empty input records nothing because there is no entry yet; then 3,
            // then 6, and the final empty input repeats "ans*2" with ans now 6, giving 12, all
            // listed newest first.
            _calculator.CalculateAndRecord("");
            _calculator.CalculateAndRecord("1+2");
            _calculator.CalculateAndRecord("ans*2");
            _calculator.CalculateAndRecord("");

            var expected = string.Join(Environment.NewLine,
                "ans*2", "    = 12", "ans*2", "    = 6", "1+2", "    = 3");
            Assert.Equal(expected, _calculator.History.ToString());
        }

        [Fact]
        public void CalculateAndRecord_RecordsErrorsAndKeepsOldestFirstForNormalHistory()
        {
            // A separate NormalHistory calculator lists oldest first, and a failed input is
            // recorded with its error text as the result.
            var calculator = new Calculator(CalculatorType.NormalHistory);
            calculator.CalculateAndRecord("1+2");
            calculator.CalculateAndRecord("x");

            var expected = string.Join(Environment.NewLine,
                "1+2", "    = 3", "x", "    = Syntax Error: 'x' is not valid");
            Assert.Equal(expected, calculator.History.ToString());
        }

        [Fact]
        public void History_BrowsesBetweenOldestAndNewest()
        {
            var history = _calculator.History;
            // With no entries both directions return an empty string.
            Assert.Equal("", history.GetPreviousHistory());
            Assert.Equal("", history.GetNextHistory());

            _calculator.CalculateAndRecord("1");
            _calculator.CalculateAndRecord("2");
            _calculator.CalculateAndRecord("3");

            // Trace: moving next before browsing gives ""; previous walks 3, 2, 1 and stays on the
            // oldest; next walks back to 3, then "" past the newest and stays; ResetTraversal
            // restarts at the newest; Clear empties both the text and browsing.
            Assert.Equal("", history.GetNextHistory());
            Assert.Equal("3", history.GetPreviousHistory());
            Assert.Equal("2", history.GetPreviousHistory());
            Assert.Equal("1", history.GetPreviousHistory());
            Assert.Equal("1", history.GetPreviousHistory());
            Assert.Equal("2", history.GetNextHistory());
            Assert.Equal("3", history.GetNextHistory());
            Assert.Equal("", history.GetNextHistory());
            Assert.Equal("", history.GetNextHistory());
            Assert.Equal("3", history.GetPreviousHistory());

            history.GetPreviousHistory();
            history.ResetTraversal();
            Assert.Equal("3", history.GetPreviousHistory());

            history.Clear();
            Assert.Equal("", history.ToString());
            Assert.Equal("", history.GetPreviousHistory());
        }
    }
}

/*
 * Checks how TextFormatter splits text into coloured runs by character class and how it blanks
 * every class but one.
 */
using System.Linq;
using Calc.Core.ViewModel;
using Xunit;

namespace Calc.Core.Tests.ViewModel
{
    public class TextFormatterTests
    {
        private readonly TextFormatter _formatter = new TextFormatter();

        [Fact]
        public void GetFormats_GroupsRunsOfOneSetAndMarksOthersInvalid()
        {
            // Trace: "12" forms one Number run and "πe" one Variable run, while the space and '$'
            // each get their own Invalid entry of count 1.
            var formats = _formatter.GetFormats("12*(πe) $")
                .Select(f => string.Format("{0},{1},{2}", f.StartIndex, f.Count, f.FormatType));

            Assert.Equal(new[]
            {
                "0,2,Number", "2,1,Operator", "3,1,Bracket", "4,2,Variable", "6,1,Bracket",
                "7,1,Invalid", "8,1,Invalid",
            }, formats);
        }

        [Theory]
        [InlineData(TextFormatter.FormatType.Number, "1.5     ")]
        [InlineData(TextFormatter.FormatType.Variable, "       a")]
        [InlineData(TextFormatter.FormatType.Invalid, "    $ = ")]
        [InlineData(TextFormatter.FormatType.None, "        ")]
        public void GetFormattedString_BlanksOtherTypesButKeepsWhitespace(
            TextFormatter.FormatType type, string expected)
        {
            // For "1.5+$ =a" each character outside the chosen type becomes a space, so the result
            // stays 8 characters long with kept characters in their original positions.
            Assert.Equal(expected, _formatter.GetFormattedString("1.5+$ =a", type));
        }
    }
}

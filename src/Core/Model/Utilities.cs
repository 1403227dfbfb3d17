/*
 * Character helpers shared by the calculator's input handling: removing layout characters before
 * lexing, and classifying characters as number or name characters.
 */
namespace Calc.Core.Model
{
    public static class Utilities
    {
        public static string Sanatize(string input)
        {
            // Only space, carriage return, line feed and tab are removed; any other whitespace
            // reaches the lexer and is rejected as an invalid character.
            var result = input
                .Replace(" ", string.Empty)
                .Replace("\r", string.Empty)
                .Replace("\n", string.Empty)
                .Replace("\t", string.Empty);

            return result;
        }
        
        public static bool IsNumber(char c)
        {
            // The dot counts as a number character, so decimals such as ".5" lex as one run.
            return (c >= '0' && c <= '9') || c == '.';
        }

        public static bool IsLetter(char c)
        {
            if (c >= 'a' && c <= 'z') return true;
            if (c >= 'A' && c <= 'Z') return true;
            // Besides ASCII letters, only the Greek constant characters count. TextFormatter's
            // Variable set lists the same characters, so its highlighting matches what the lexer
            // accepts as names.
            if (c == Constants.ConstantNameGreekPi[0]) return true;
            if (c == Constants.ConstantNameGreekTau[0]) return true;
            if (c == Constants.ConstantNameGreekPhi[0]) return true;

            return false;
        }
    }
}

/*
 * Holds shared values: display colors as three-byte arrays, the accumulator's variable name, the
 * names of the built-in constants in Latin and Greek spellings, and the prefix placed before each
 * result in the history text.
 */
namespace Calc.Core.Model
{
    public static class Constants
    {
        /// <summary>
        /// readonly fixes only the array references; the elements of these arrays can still be
        /// changed.
        /// </summary>
        public static readonly byte[] BackgroundColor1 = { 245, 245, 220 }; // Beige
        public static readonly byte[] BackgroundColor2 = { 255, 165, 000 }; // Orange

        public static readonly byte[] BracketColor = { 000, 000, 139 }; // Dark Blue
        public static readonly byte[] OperatorColor = { 000, 100, 000 }; // Dark Green
        public static readonly byte[] NumberColor = { 139, 000, 000 }; // Dark Red
        public static readonly byte[] VariableColor = { 128, 000, 128 }; // Purple
        public static readonly byte[] InvalidColor = { 255, 000, 000 }; // Red

        /// <summary>
        /// VariableRepository registers the accumulator under this name, so typing it in an
        /// expression reads the last result.
        /// </summary>
        public const string AccumulatorName = "ans";

        public const string ConstantNamePi = "pi";
        /// <summary>
        /// Each Greek name is a single character, and Utilities.IsLetter checks its first character
        /// so the lexer accepts it as a letter.
        /// </summary>
        public const string ConstantNameGreekPi = "π";
        public const string ConstantNameTau = "tau";
        public const string ConstantNameGreekTau = "τ";
        public const string ConstantNamePhi = "phi";
        public const string ConstantNameGreekPhi = "φ";
        public const string ConstantNameE = "e";

        /// <summary>
        /// History.Add puts this prefix in front of each result so the result sits indented on the
        /// line below its input.
        /// </summary>
        public const string AnswerPrefix = "    = ";
    }
}

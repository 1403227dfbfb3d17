/*
 * Marks input the lexer or parser rejects; Calculator.Calculate shows its message after "Syntax
 * Error".
 */
namespace Calc.Core.Model
{
    public class InvalidSyntaxException : System.Exception
    {
        public InvalidSyntaxException()
            : base(string.Empty)
        {
            // nop
        }

        public InvalidSyntaxException(string message)
            : base(message)
        {
            // nop
        }
    }
}

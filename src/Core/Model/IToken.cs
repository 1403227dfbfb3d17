namespace Calc.Core.Model
{
    /// <summary>
    /// Marks anything the lexer can put in a token list for the parser.
    /// </summary>
    public interface IToken
    {
    }
}

/*
 * Marker tokens for "(" and ")" from the lexer, which the parser removes while collapsing groups.
 */
namespace Calc.Core.Model
{
    public class PushToken : IToken
    {
        // nop
    }

    public class PopToken : IToken
    {
        // nop
    }
}

/*
 * Turns input text into the token list a parser reads.
 */
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public interface ILexer
    {
        IList<IToken> Lex(string input);
    }
}

/*
 * Builds one evaluable expression from a lexer's token list.
 */
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public interface IParser
    {
        IExpression Parse(IList<IToken> tokens);
    }
}

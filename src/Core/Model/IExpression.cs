/*
 * An expression token that evaluates to a Number value.
 */
namespace Calc.Core.Model
{
    public interface IExpression : IToken
    {
        Number Evaluate();
    }
}

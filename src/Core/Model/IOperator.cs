/*
 * An operator token exposing its symbol character and priority byte.
 */
namespace Calc.Core.Model
{
    public interface IOperator : IToken
    {
        char Symbol { get; }

        byte Priority { get; }
    }
}

/*
 * A node in the expression tree that holds two subexpressions and the function that combines them.
 * It evaluates again on every Evaluate call, so a subtree that reads "ans" sees the current value.
 */
namespace Calc.Core.Model
{
    public class Operation : IExpression, IToken
    {
        /// <summary>
        /// The delegate receives the operands unevaluated and decides the order in which it
        /// evaluates them.
        /// </summary>
        public delegate Number Evaluation(IExpression a, IExpression b);

        private readonly IExpression _a;
        private readonly IExpression _b;
        private readonly Evaluation _evaluation;
        
        public Operation(IExpression a, IExpression b, Evaluation evaluation)
        {
            _a = a;
            _b = b;
            _evaluation = evaluation;
        }

        public Number Evaluate()
        {
            return _evaluation.Invoke(_a, _b);
        }
    }
}

/*
 * Represents an operator symbol as a token with a priority and an evaluation, and builds the
 * Operation node the parser uses to replace the operator and its operands.
 */
namespace Calc.Core.Model
{
    public class Operator : IOperator, IToken
    {
        private readonly char _symbol;
        /// <summary>
        /// Lower numbers bind tighter, because the parser handles priority 0 first.
        /// </summary>
        private readonly byte _priority;
        private readonly Operation.Evaluation _evaluation;
        /// <summary>
        /// A unary operator can also stand without a left operand; the parser supplies
        /// default(Number), which is zero, so "-3" evaluates as 0 - 3.
        /// </summary>
        private readonly bool _isUnary;

        public Operator(char symbol, byte priority, Operation.Evaluation evaluation, bool isUnary = false)
        {
            _symbol = symbol;
            _priority = priority;
            _evaluation = evaluation;
            _isUnary = isUnary;
        }

        public char Symbol
        {
            get { return _symbol; }
        }

        public byte Priority
        {
            get { return _priority; }
        }

        public bool IsUnary
        {
            get { return _isUnary; }
        }

        public IExpression CreateExpression(IExpression a, IExpression b)
        {
            return new Operation(a, b, _evaluation);
        }
    }
}

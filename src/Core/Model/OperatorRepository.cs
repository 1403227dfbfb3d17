/*
 * Builds the table of operator symbols used by the lexer, and records the largest priority number,
 * which the parser uses as the upper bound of its priority loop.
 */
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public class OperatorRepository
    {
        private readonly IDictionary<char, IOperator> _operators;

        public OperatorRepository()
        {
            _operators = new Dictionary<char, IOperator>();
            AddOperators();
        }

        void AddOperators()
        {
            // Power binds tightest, then multiply and divide, then add and subtract. Each lambda
            // evaluates its left operand before its right.
            Add(new Operator('^', 0, (a, b) => a.Evaluate() ^ b.Evaluate()));
            Add(new Operator('*', 1, (a, b) => a.Evaluate() * b.Evaluate()));
            Add(new Operator('/', 1, (a, b) => a.Evaluate() / b.Evaluate()));
            Add(new Operator('+', 2, (a, b) => a.Evaluate() + b.Evaluate()));
            Add(new Operator('-', 2, (a, b) => a.Evaluate() - b.Evaluate(), true)); // unary
        }

        private void Add(IOperator @operator)
        {
            // Dictionary.Add throws if a symbol is registered twice.
            _operators.Add(@operator.Symbol, @operator);
            
            if (@operator.Priority > HighestPriority)
                HighestPriority = @operator.Priority;
        }

        /// <summary>
        /// This is static and only ever raised, so every instance shares the same bound; with this
        /// table it ends at 2.
        /// </summary>
        public static byte HighestPriority { get; private set; }

        public IDictionary<char, IOperator> Operators
        {
            get { return _operators; }
        }
    }
}

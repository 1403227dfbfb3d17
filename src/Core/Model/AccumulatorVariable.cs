/*
 * Exposes the calculator's latest successful result as the variable named by
 * Constants.AccumulatorName, read at each evaluation rather than stored.
 */
namespace Calc.Core.Model
{
    public class AccumulatorVariable : Variable
    {
        private readonly Calculator _calculator;
        
        /// <summary>
        /// The base value is default(Number) and is never read, because Evaluate is overridden to
        /// ask the calculator instead.
        /// </summary>
        public AccumulatorVariable(Calculator calculator)
            : base(Constants.AccumulatorName, default(Number))
        {
            _calculator = calculator;
        }

        public override Number Evaluate()
        {
            return _calculator.Accumulator;
        }
    }
}

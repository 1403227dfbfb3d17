/*
 * Evaluates expression text and keeps a history of inputs and results. The text is sanitized,
 * lexed into tokens, parsed into one expression tree and evaluated to a Number; each success also
 * becomes the accumulator that the "ans" variable reads. Calculate turns every failure into an
 * error string, and CalculateAndRecord adds each non-empty result, errors included, to the
 * history.
 */
namespace Calc.Core.Model
{
    public class Calculator
    {
        private readonly ILexer _lexer;
        private readonly IParser _parser;
        private readonly History _history;
        private Number _accumulator;

        public History History
        {
            get { return _history; }
        }

        public Number Accumulator
        {
            get { return _accumulator; }
        }

        /// <summary>
        /// The variable repository gets this instance so "ans" can read Accumulator later. With
        /// ReverseHistory the history text shows the newest entry first.
        /// </summary>
        public Calculator(CalculatorType type = CalculatorType.ReverseHistory)
        {
            var operators = new OperatorRepository();
            var variables = new VariableRepository(this);

            _lexer = new Lexer(operators, variables);
            _parser = new Parser();
            _history = new History(type == CalculatorType.ReverseHistory);
        }

        public void CalculateAndRecord(string input)
        {
            _history.ResetTraversal();
            // Traversal was just reset, so an empty input re-runs the newest history entry; with
            // no history the input stays empty and nothing is recorded.
            if (string.IsNullOrEmpty(input))
                input = _history.GetPreviousHistory();

            var result = Calculate(input);

            if (!string.IsNullOrEmpty(result))
                _history.Add(input, result);
        }

        public string Calculate(string input)
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(input))
            {
                try
                {
                    var number = CalculateNumber(input);
                    // The accumulator changes only on success; a failed input leaves "ans" at its
                    // previous value, or zero before any success.
                    _accumulator = number;
                    result = number.ToString();
                }
                catch (InvalidSyntaxException ex)
                {
                    // The parameterless InvalidSyntaxException carries an empty message, which
                    // gives the bare "Syntax Error" text.
                    result = string.IsNullOrEmpty(ex.Message)
                        ? "Syntax Error"
                        : "Syntax Error: " + ex.Message;
                }
                catch (System.Exception ex)
                {
                    result = "Error: " + ex.Message;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike Calculate, this throws on failure. Input that is only whitespace lexes to no
        /// tokens, the parser returns null, and an InvalidSyntaxException is thrown.
        /// </summary>
        public Number CalculateNumber(string input)
        {
            input = Utilities.Sanatize(input);

            Number result;

            var tokens = _lexer.Lex(input);
            var expression = _parser.Parse(tokens);

            if (expression != null)
                result = expression.Evaluate();
            else
                throw new InvalidSyntaxException();

            return result;
        }
    }
}

/*
 * A named value that the lexer emits as a token and the parser uses directly as an expression. The
 * value is fixed at construction, and Evaluate is virtual so a subclass can compute it instead.
 */
namespace Calc.Core.Model
{
    public class Variable : IExpression, IToken
    {
        private readonly string _name;
        private readonly Number _value;

        public Variable(string name, Number value)
        {
            _name = name;
            _value = value;
        }

        public string Name
        {
            get { return _name; }
        }

        public virtual Number Evaluate()
        {
            return _value;
        }
    }
}

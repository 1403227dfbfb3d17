/*
 * Turns sanitized input into a flat list of tokens for the parser, scanning left to right. Numbers
 * and names are read as maximal runs of characters. Names resolve through the variable repository,
 * and each operator character maps to the repository's own Operator instance. Any other character
 * stops lexing with an InvalidSyntaxException.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Calc.Core.Model
{
    public class Lexer : ILexer
    {
        private readonly OperatorRepository _operators;
        private readonly VariableRepository _variables;

        public Lexer(OperatorRepository operators, VariableRepository variables)
        {
            _operators = operators;
            _variables = variables;
        }

        public IList<IToken> Lex(string input)
        {
            var tokens = new Collection<IToken>();

            // Every branch moves i forward: the readers consume at least the current character,
            // and the single-character branches increment it.
            for (var i = 0; i < input.Length; )
            {
                IToken token;
                
                var current = input[i];

                if (Utilities.IsNumber(current))
                    token = ReadNumber(input, ref i);
                else if (Utilities.IsLetter(current))
                    token = ReadVariable(input, ref i);
                else if (_operators.Operators.ContainsKey(current))
                {
                    // The same Operator object is added each time its symbol appears; the parser
                    // treats it only as a marker and builds new Operation nodes.
                    token = _operators.Operators[current];
                    i++;
                }
                else if (current == '(')
                {
                    token = new PushToken();
                    i++;
                }
                else if (current == ')')
                {
                    token = new PopToken();
                    i++;
                }
                else
                {
                    throw new InvalidSyntaxException("Invalid Character");
                }

                tokens.Add(token);
            }

            return tokens;
        }

        /// <summary>
        /// A run such as "1.2.3" becomes one token, because the dot counts as a number character;
        /// Number's constructor decides how the text parses.
        /// </summary>
        private static IToken ReadNumber(string input, ref int i)
        {
            // loop until input ends or the next character is not part of a number
            var start = i;
            var count = 0;
            while (i < input.Length)
            {
                if (!Utilities.IsNumber(input[i]))
                    break;

                i++;
                count++;
            }

            var st = input.Substring(start, count);
            return new Number(st);
        }

        /// <summary>
        /// The longest run of letters is one name, so "pie" is looked up whole and rejected rather
        /// than read as pi followed by e.
        /// </summary>
        private IToken ReadVariable(string input, ref int i)
        {
            // loop until input ends or the next character is not a letter
            var start = i;
            var count = 0;
            while (i < input.Length)
            {
                if (!Utilities.IsLetter(input[i]))
                    break;

                i++;
                count++;
            }

            var st = input.Substring(start, count);
            return _variables.Get(st);
        }
    }
}

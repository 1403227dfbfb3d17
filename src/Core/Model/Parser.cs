/*
 * Builds one expression tree from the lexer's flat token list by rewriting that list in place.
 * First each parenthesized group is collapsed, recursively, into the single expression it
 * contains. Then, within a range, operators are folded with their operands into Operation tokens,
 * one priority level at a time. Afterward the first remaining token is taken as the result; if it
 * is not an expression, Parse returns null.
 */
using System;
using System.Collections.Generic;

namespace Calc.Core.Model
{
    public class Parser : IParser
    {
        public IExpression Parse(IList<IToken> tokens)
        {
            return new ParserObject(tokens).Parse();
        }

        private class ParserObject
        {
            private readonly IList<IToken> _tokens;

            public ParserObject(IList<IToken> tokens)
            {
                _tokens = tokens;   
            }

            /// <summary>
            /// This puts token at start and removes the length - 1 tokens after it. For example,
            /// Replace(1, 3, x) on [a, b, c, d, e] gives [a, x, e].
            /// </summary>
            private void Replace(int start, int length, IToken token)
            {
                _tokens[start] = token;
                for (var z = 0; z < length - 1; z++)
                    _tokens.RemoveAt(start + 1);
            }

            public IExpression Parse()
            {
                Parse(0, _tokens.Count);
                // A leading operator that is neither binary nor unary, as in "+3", stays first in
                // the list; the result is then null and Calculator reports a syntax error.
                return _tokens.Count > 0 ? _tokens[0] as IExpression : null;
            }

            private void Parse(int start, int length)
            {
                for (var i = start; i < start + length; i++)
                {
                    if (_tokens[i] is PushToken)
                    {
                        // The group becomes one expression at i, so the range shrinks by the
                        // returned count. The loop's increment then steps past that expression.
                        length -= ParseParentheses(i, start + length - i);
                        continue;
                    }
                    if (_tokens[i] is PopToken)
                    {
                        throw new InvalidSyntaxException("Parentheses not opened.");
                    }
                }

                ParseOperators(start, length);
            }

            /// <summary>
            /// Here start indexes the "(". The counter becomes 1 there, and the ")" that brings it
            /// back to 0 is the match. The inner range is parsed first and is expected to collapse
            /// to one token. That token then replaces "(", the expression and ")". For "( 2 + 3 )"
            /// the match is at start+4: five tokens become one, so 4 is returned. "()" throws
            /// without a message.
            /// </summary>
            private int ParseParentheses(int start, int length)
            {
                var nestCount = 0;
                for (var z = start; z < start + length; z++)
                {
                    if ((_tokens[z] is PopToken) && (--nestCount == 0))
                    {
                        if (z == start + 1)
                            throw new InvalidSyntaxException();
                        Parse(start + 1, z - start - 1);
                        Replace(start, 3, _tokens[start + 1]);
                        return z - start;
                    }
                    if (_tokens[z] is PushToken)
                        nestCount++;
                }

                throw new InvalidSyntaxException("Parentheses not closed.");
            }

            /// <summary>
            /// Within each priority, the scan runs left to right, so operators of equal priority
            /// associate left: 8-3-2 is (8-3)-2, and 2^3^2 is (2^3)^2, which is 64. The bound start
            /// + length - 1 means an operator in the last position is never folded.
            /// </summary>
            private void ParseOperators(int start, int length)
            {
                for (var p = 0; p <= OperatorRepository.HighestPriority; p++)
                {
                    for (var i = start; i < start + length - 1; i++)
                    {
                        if (!(_tokens[i] is Operator))
                            continue;

                        var @operator = _tokens[i] as Operator;

                        if (@operator.Priority != p)
                            continue;

                        var rightValue = _tokens[i + 1] as IExpression;
                        // A unary operator right after another operator first takes the operand
                        // that follows it, so "2*-3" multiplies by -3.
                        var rightOperator = _tokens[i + 1] as Operator;
                        // The unary operator is folded now, at the outer operator's priority. For
                        // [2, *, -, 3], this first gives [2, *, 0-3] and then 2*(0-3).
                        if (rightOperator != null && rightOperator.IsUnary && i + 2 < start + length)
                        {
                            rightValue = rightOperator.CreateExpression(default(Number), _tokens[i + 2] as IExpression);
                            Replace(i + 1, 2, rightValue);
                            length--;
                        }
                        if (i - start > 0)
                        {
                            var leftValue = _tokens[i - 1] as IExpression;
                            var expression = @operator.CreateExpression(leftValue, rightValue);

                            // Pre-decrementing i leaves it on the new node, so the loop's
                            // increment moves to the token after it, which is the next operator.
                            Replace(--i, 3, expression);
                            length = length - 2;
                        }
                        else if (@operator.IsUnary)
                        {
                            var expression = @operator.CreateExpression(default(Number), rightValue);

                            Replace(i, 2, expression);
                            length--;                          
                        }
                    }
                }
            }
        }
    }
}

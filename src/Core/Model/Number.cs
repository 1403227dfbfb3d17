/*
 * A value kept both as double and as decimal. Addition, subtraction, negation, multiplication and
 * division use the decimal part, and power goes through Math.Pow on the double part. Each result
 * is rebuilt through a constructor that fills in the other representation. ToString formats the
 * decimal value with at most twelve decimals.
 */
using System;
using System.Globalization;

namespace Calc.Core.Model
{
    public struct Number : IExpression, IToken
    {
        private readonly double _d;
        private readonly decimal _m;

        public Number(string value)
        {
            // When TryParse fails, its output is zero, so unparseable text leaves both fields zero
            // instead of throwing.
            double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _d);
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _m);
        }

        private Number(double value)
        {
            _d = value;
            var st = DoubleConverter.ToExactString(value);
            // Convert.ToDecimal throws if the text is outside decimal's range;
            // Calculator.Calculate reports that as an "Error:" result.
            _m = Convert.ToDecimal(st, CultureInfo.InvariantCulture);
        }

        private Number(decimal value)
        {
            _d = Convert.ToDouble(value);
            _m = value;
        }

        public Number Evaluate()
        {
            return this;
        }

        public static implicit operator double(Number number)
        {
            return number._d;
        }

        public static implicit operator decimal(Number number)
        {
            return number._m;
        }

        public static implicit operator Number(double value)
        {
            return new Number(value);
        }

        public static implicit operator Number(decimal value)
        {
            return new Number(value);
        }

        public static Number operator +(Number a, Number b)
        {
            var result = new Number(a._m + b._m);
            return result;
        }

        public static Number operator -(Number a, Number b)
        {
            var result = new Number(a._m - b._m);
            return result;
        }

        public static Number operator -(Number a)
        {
            var result = new Number(-a._m);
            return result;
        }

        public static Number operator *(Number a, Number b)
        {
            var result = new Number(a._m * b._m);
            return result;
        }

        public static Number operator /(Number a, Number b)
        {
            // A zero divisor makes decimal division throw DivideByZeroException, which is reported
            // as an error rather than infinity.
            var result = new Number(a._m / b._m);
            return result;
        }

        public static Number operator ^(Number a, Number b)
        {
            // The implicit conversions read each operand's double, and the double result converts
            // back through the double constructor; 2^0.5 is computed in double precision.
            return Math.Pow(a, b);
        }

        public override string ToString()
        {
            // Values of 1e16 or more print as "∞". Below that, F12 rounds to twelve places, so 1/3
            // prints as 0.333333333333.
            var result = _m >= 10000000000000000M 
                ? "∞" 
                : _m.ToString("F12", CultureInfo.InvariantCulture);

            if (result.Contains("."))
            {
                // strip off superfluous zeroes and .
                var j = 0;
                
                // This walks from the end, counting zeros and then at most one dot.
                // "2.500000000000" loses 11 zeros and becomes "2.5", while "3.000000000000" loses
                // 12 zeros plus the dot and becomes "3".
                for (var i = 0; i < result.Length; i++)
                {
                    var c = result[result.Length - i - 1];

                    if (c == '0')
                    {
                        j++;
                    }
                    else if (c == '.')
                    {
                        j++;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }

                result = result.Substring(0, result.Length - j);
            }
            
            return result;
        }
    }
}

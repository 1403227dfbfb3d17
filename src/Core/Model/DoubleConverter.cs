using System;
using System.Globalization;
using System.Numerics;

namespace Calc.Core.Model
{
    public static class DoubleConverter
    {
        /// <summary>
        /// Returns every decimal digit of the double's binary value, with '.' as the point and no
        /// exponent, so 0.1 gives 0.1000000000000000055511151231257827021181583404541015625. NaN
        /// and infinity have no digits and come back as their invariant text.
        /// </summary>
        public static string ToExactString(double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value.ToString(CultureInfo.InvariantCulture);

            var bits = BitConverter.DoubleToInt64Bits(value);
            var exponent = (int)((bits >> 52) & 0x7FF);
            var mantissa = bits & 0xFFFFFFFFFFFFFL;

            // A normal double has an implicit leading one bit; a subnormal one has exponent field
            // zero and the same scale as exponent field one.
            if (exponent == 0)
                exponent = 1;
            else
                mantissa |= 1L << 52;

            // The value is mantissa * 2^exponent; dropping the mantissa's trailing zero bits keeps
            // trailing zeros out of the digits.
            exponent -= 1075;
            while ((mantissa & 1) == 0 && exponent < 0)
            {
                mantissa >>= 1;
                exponent++;
            }

            // mantissa / 2^n equals mantissa * 5^n / 10^n, so the digits of mantissa * 5^n hold
            // the value with the point n places from the right.
            var scale = Math.Max(0, -exponent);
            var integer = exponent >= 0
                ? new BigInteger(mantissa) << exponent
                : new BigInteger(mantissa) * BigInteger.Pow(5, scale);

            var digits = integer.ToString(CultureInfo.InvariantCulture).PadLeft(scale + 1, '0');
            if (scale > 0)
                digits = digits.Insert(digits.Length - scale, ".");

            return bits < 0 && mantissa != 0 ? "-" + digits : digits;
        }
    }
}

/*
 * Formats averaged or single result values as plain, LaTeX or chart text, and computes signed
 * percentage differences and a few numeric helper expressions. All formatters use the same ranges:
 * magnitudes above 9999 or below 0.001 use two-decimal exponent notation, those above 1 use two
 * decimals, and the rest use three. LaTeX and chart output then rewrites the exponent part of the
 * .NET "E2" text, which always has at least three exponent digits.
 */
namespace EvolutionaryComputing.Utils
{
    public class DoubleUtils
    {
        public static string ToString(IEnumerable<IFunctionSolution> solutions)
        {
            // The average of the run minimums; an empty sequence gives NaN, which fails every
            // comparison below and is formatted by the last branch.
            var result = solutions.Sum(x => x.Min) / solutions.Count();
            if (result == 0)
                return "0";
            else if (result > 9999 || result < -9999)
                return result.ToString("E2");
            else if (result < 0.001 && result > -0.001)
                return result.ToString("E2");
            else if (result > 1 || result < -1)
                return result.ToString("F2");
            else
                return result.ToString("F3");
        }
        public static string ToLatexString(IEnumerable<IFunctionSolution> solutions)
        {
            var result = solutions.Sum(x => x.Min) / solutions.Count();
            if (result == 0)
                return "0";
            else if (result > 9999 || result < -9999)
                return GetLatexString(result.ToString("E2"));
            else if (result < 0.001 && result > -0.001)
                return GetLatexString(result.ToString("E2"));
            else if (result > 1 || result < -1)
                return result.ToString("F2");
            else
                return result.ToString("F3");
        }

        /// <summary>
        /// Appends the rank in parentheses after the formatted value.
        /// </summary>
        public static string ToLatexString(double value, double rank)
        {
            return string.Concat(ToLatexString(value), $" ({rank})");
        }
        public static string ToLatexString(double value)
        {
            if (value == 0)
                return "0";
            else if (value > 9999 || value < -9999)
                return GetLatexString(value.ToString("E2"));
            else if (value < 0.001 && value > -0.001)
                return GetLatexString(value.ToString("E2"));
            else if (value > 1 || value < -1)
                return value.ToString("F2");
            else
                return value.ToString("F3");
        }
        public static string ToGraphString(double value)
        {
            if (value == 0)
                return "0";
            else if (-0.00000001 <= value && value <= 0.00000001)
                return "0";
            else if (value > 9999 || value < -9999)
                return RemoveZerosFromExponent(value.ToString("E2"));
            else if (value < 0.001 && value > -0.001)
                return RemoveZerosFromExponent(value.ToString("E2"));
            else if (value > 1 || value < -1)
                return value.ToString("F2");
            else
                return value.ToString("F3");
        }

        /// <summary>
        /// Removes leading zeros from the exponent digits, for example "1.23E+004" becomes
        /// "1.23E+4". Callers in this class pass only non-zero exponents, so at least one non-zero
        /// digit remains.
        /// </summary>
        public static string RemoveZerosFromExponent(string val)
        {
            var plusIndex = val.IndexOf("E+");
            var minusIndex = val.IndexOf("E-");
            if (plusIndex > 0 || minusIndex > 0)
            {
                var max = Math.Max(plusIndex, minusIndex);
                int l = max + 2;
                while (val[l] == '0')
                {
                    l++;
                }
                return val.Substring(0, max + 2) + val.Substring(l, val.Length - l);
            }
            return val;
        }
        /// <summary>
        /// Turns "1.23E+004" into "$1.23\cdot 10^{4}$": the sign is kept, leading exponent zeros
        /// are skipped, and int.Parse removes a plus sign. An all-zero exponent returns only the
        /// mantissa.
        /// </summary>
        public static string GetLatexString(string text)
        {
            var parts = text.Split('E');
            string exponent = parts[1];
            int i;
            for (i = 1; i < exponent.Length; i++)
            {
                if (exponent[i] != '0')
                {
                    break;
                }
            }
            if (i == exponent.Length)
                return parts[0];
            exponent = exponent[0] + exponent.Substring(i);
            return $"${parts[0]}\\cdot 10^{{{int.Parse(exponent)}}}$";
        }
        /// <summary>
        /// Relative change of b compared with a, in percent, clamped to ±100. Example: a=4, b=3
        /// gives -25, while a=2, b=5 (ratio above 2) gives 100. Values within 1e-8 of zero count as
        /// zero.
        /// </summary>
        public static double GetDifferencePercentage(double a, double b)
        {
            double eps = 0.00000001;
            var aZero = -eps < a && a < eps;
            var bZero = -eps < b && b < eps;
            if (aZero && bZero)
                return 0;
            else if (aZero)
                return 100;
            else if (bZero)
                return -100;
            else if (b / a > 2)
                return 100;
            else if (a / b > 2)
                return -100;

            return (b / a - 1) * 100;
        }

        /// <summary>
        /// Like GetDifferencePercentage but unclamped and symmetric: the larger value is divided by
        /// the smaller, so a=2, b=5 gives 150 and a=5, b=2 gives -150.
        /// </summary>
        public static double GetDifferencePercentageUnlimited(double a, double b)
        {
            double eps = 0.00000001;
            var aZero = -eps < a && a < eps;
            var bZero = -eps < b && b < eps;
            if (aZero && bZero)
                return 0;
            else if (aZero)
                return 100;
            else if (bZero)
                return -100;
            else if (a == b)
                return 0;
            if (b > a)
            {
                return (b / a - 1) * 100;
            }
            else
                return -(a / b - 1) * 100;
        }

        /// <summary>
        /// Raises the magnitude to the power a and keeps the sign of r, so r=-8 with a=1/3 gives
        /// -2.
        /// </summary>
        public static double SigA(double r, double a)
        {
            return Math.Sign(r) * Math.Pow(Math.Abs(r), a);
        }

        /// <summary>
        /// Example: w=0.5, a=1, dt=1 gives 2-0.5-1=0.5.
        /// </summary>
        public static double J1(double w, double a, double dt)
        {
            return 2 - (1 - w) * dt - a * dt * dt;
        }

        /// <summary>
        /// Example: w=0.5, dt=1 gives 0.5-1=-0.5.
        /// </summary>
        public static double J2(double w, double dt)
        {
            return (1 - w) * dt - 1;
        }

    }
}

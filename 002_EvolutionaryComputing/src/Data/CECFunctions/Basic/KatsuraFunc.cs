/*
 * Computes the Katsuura test value of a point. The shift/rotate transform first fills y. For each
 * coordinate, the distances of 2^j·y from the nearest integer, divided by 2^j, are summed; the sum
 * is weighted, raised to a power and multiplied across dimensions. Evaluate forwards to the static
 * EvaluateStatic.
 */
namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;
    using EvolutionaryComputing.Data.Data;

    /// <summary>
    /// Katsura.
    /// </summary>
    public class KatsuraFunc : ICecBasicFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Katsuura";

        public int FunctionIndex { get; } = 9;

        public string LatexFormula { get; } = "\\frac{10}{n^2}\\prod_{i=1}^{n}{\\left(1+i\\sum_{j=1}^{32}\\frac{\\left|2^j x_i - round\\left(2^j x_i\\right)\\right|}{2^j}\\right)^{\\frac{10}{n^{1.2}}}} - \\frac{10}{n^2}";

        public string Source { get; } = "https://www.sfu.ca/~ssurjano/ackley.html";

        public double Evaluate(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            return EvaluateStatic(input, y, tmp, nx, Os, Mr, shift, rotate);
        }

        /// <summary>
        /// Katsura
        /// </summary>
        public static double EvaluateStatic(
            IVectorXD input,
            VectorXD y,
            VectorXD tmp,
            int nx,
            VectorXD Os,
            Matrix Mr,
            int shift,
            int rotate)
        {
            // This must run first, because the loop reads y afterwards; 0.05 is the transform's
            // coefficient.
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 5.0 / 100.0/**< coefficient */, shift, rotate);


            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double temp = 0;
            double tmp2;
            double tmp3 = 1;

            for (int i = 0; i < nx; i++)
            {
                double tmp1 = 0;
                // temp doubles on each j, giving 2, 4, ..., 2^32, and Floor(tmp2 + 0.5) rounds to
                // the nearest integer. For example, y = 0.25 adds 0.25 at j = 1 and 0 at every
                // later j, so tmp1 = 0.25.
                temp = 1;
                for (int j = 1; j <= 32; j++)
                {
                    temp *= 2;
                    tmp2 = temp * _yArray[i + _yStartOffset];
                    tmp1 += Math.Abs(tmp2 - Math.Floor(tmp2 + 0.5)) / temp;
                }
                tmp3 *= Math.Pow(1 + (i + 1) * tmp1, 10 / Math.Pow(nx, 1.2));
            }
            // The assignment stores 10/nx^2 in tmp2 for reuse, so integer coordinates (every tmp1
            // = 0, product 1) give exactly 0.
            return tmp3 * (tmp2 = 10.0 / (nx * nx)) - tmp2;
        }
    }
}

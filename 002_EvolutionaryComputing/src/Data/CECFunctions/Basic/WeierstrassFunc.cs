/*
 * Computes the Weierstrass test value. The shift/rotate transform with coefficient 0.005 fills y.
 * Each coordinate then adds a 21-term cosine series. The same series taken at zero is subtracted
 * once per dimension, which makes the origin score 0. Evaluate forwards to the static
 * EvaluateStatic.
 */
namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;
    using EvolutionaryComputing.Data.Data;

    /// <summary>
    /// Weierstrass
    /// </summary>
    public class WeierstrassFunc : ICecBasicFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "Weierstrass";

        public int FunctionIndex { get; } = 10;

        public string LatexFormula { get; } = "\\sum_{i=1}^{n}{\\left(\\sum_{i=0}^{kmax}{\\left[a^k \\cos\\left(2\\pi b^k \\left(x_i + 0.5\\right) \\right) \\right]} \\right)} -n \\sum_{i=0}^{kmax}{\\left[a^k \\cos\\left(2\\pi b^k \\cdot 0.5 \\right) \\right]}";

        public string Source { get; } = "https://www.sfu.ca/~ssurjano/ackley.html";

        public double Evaluate(IVectorXD input,
            VectorXD y,
            VectorXD tmp,
            int nx,
            VectorXD Os,
            Matrix Mr,
            int shift,
            int rotate)
        {
            return EvaluateStatic(input, y, tmp, nx, Os, Mr, shift, rotate);
        }

        /// <summary>
        /// Weierstrass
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
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 5.0 / 1000.0/**< coefficient */, shift, rotate);

            // a^k and b^k are built by repeated multiplication in ak and bk rather than with
            // Math.Pow. kmax = 20 gives the terms k = 0..20.
            double a = 0.5, b = 3;
            int kmax = 20;
            double tmp4 = 0;
            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double x;
            double tmp1;
            double tmp2;
            double tmp3 = 0;
            double bk;
            double ak;

            for (int i = 0; i < nx; i++)
            {
                x = _yArray[i + _yStartOffset];
                tmp1 = 0;
                tmp2 = 0;
                ak = 1;
                bk = 1;
                for (int k = 0; k <= kmax; k++)
                {
                    tmp1 += ak * Math.Cos(2.0 * Math.PI * bk * (x + 0.5));
                    // tmp2 is the series at x = 0. Because 3^k is odd, each cosine is -1, so tmp2
                    // = -(2 - 2^-20).
                    tmp2 += ak * Math.Cos(2.0 * Math.PI * bk * (0.5));
                    ak *= a;
                    bk *= b;
                }
                tmp4 += tmp1;
                // tmp2 does not depend on x, so the last dimension's value serves for all of them.
                // With nx = 0 the loop is skipped and 0 is returned.
                tmp3 = tmp2;
            }
            return tmp4 - nx * tmp3;
        }
    }
}

namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;
    using EvolutionaryComputing.Data.Data;

    /// <summary>
    /// HGBat
    /// </summary>
    public class HGBatFunc : ICecBasicFunction
    {
        public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

        public string Name { get; } = "HGBat";

        public int FunctionIndex { get; } = 8;

        public string LatexFormula { get; } = "\\left| \\left(\\sum_{i=1}^{n} x_i^2 \\right)^2  - \\left(\\sum_{i=1}^{n} x_i \\right)^2\\right|^\\frac{1}{2} + \\frac{0.5\\sum_{i=1}^{n}x_i^2 + \\sum_{i=1}^{n}x_i}{n} + 0.5";

        public string Source { get; } = "https://www.sfu.ca/~ssurjano/ackley.html";

        public double Evaluate(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            return EvaluateStatic(input, y, tmp, nx, Os, Mr, shift, rotate);
        }

        /// <summary>
        /// Evaluates the shifted and rotated HGBat function.
        /// </summary>
        /// <param name="input">Vector X</param>
        /// <param name="y">Vector Y</param>
        /// <param name="tmp">Temporary vector</param>
        /// <param name="nx">Number of dimensions</param>
        /// <param name="Os">Offset vector</param>
        /// <param name="Mr">Rotation matrix</param>
        /// <param name="shift">Shift flag</param>
        /// <param name="rotate">Rotation flag</param>
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            // The input is scaled by 0.05 before any shift or rotation, which maps the function's
            // search range onto the region where HGBat is defined.
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 0.05/**< coefficient */, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double alpha = 0.25;
            double tmpR = 0;
            double summed = 0;
            double squaredSum = 0;

            for (int i = 0; i < nx; i++)
            {
                // y is read at input.StartOffset, so y must share the input's layout. Subtracting
                // 1 moves the optimum from the all-ones point to the origin of the shifted space.
                tmpR = (_yArray[i + _yStartOffset] - 1); // Since in the CEC these are based on unit functions now we offset from origin
                squaredSum += tmpR * tmpR;
                summed += tmpR;
            }
            // With alpha = 0.25, the exponent 2 * alpha gives a square root. At the optimum both
            // sums are 0, so the result is 0 + 0 + 0.5 = 0.5 rather than 0.
            return Math.Pow(Math.Abs(Math.Pow(squaredSum, 2) - Math.Pow(summed, 2)), 2 * alpha) + ((0.5 * squaredSum) + summed) / nx + 0.5;
        }
    }
}

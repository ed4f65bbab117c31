namespace EvolutionaryComputing.Data.CECFunctions.Basic
{
    using System;
    using EvolutionaryComputing.CECFunctions;
    using EvolutionaryComputing.Data;

    /// <summary>
    /// Expanded Griewank plus Rosenbrock (CEC 2017 basic function).
    /// </summary>
    public class GriewankPlusRosenbrockFunc
    {
        public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
        {
            Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 5.0 / 100.0, shift, rotate);

            double[] _yArray = y.Values;
            int _yStartOffset = input.StartOffset;

            double result = 0;

            // Rosenbrock of each pair, the last wrapping to the first, is fed to the one-dimensional
            // Griewank; the +1 moves Rosenbrock's optimum at the all-ones point to the origin.
            for (int i = 0; i < nx; i++)
            {
                double a = _yArray[i + _yStartOffset] + 1.0;
                double b = _yArray[(i + 1) % nx + _yStartOffset] + 1.0;
                double tmp1 = a * a - b;
                double tmp2 = a - 1.0;
                double rosenbrock = 100.0 * tmp1 * tmp1 + tmp2 * tmp2;
                result += rosenbrock * rosenbrock / 4000.0 - Math.Cos(rosenbrock) + 1.0;
            }

            return result;
        }
    }
}

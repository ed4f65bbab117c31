using EvolutionaryComputing.CECFunctions;

namespace EvolutionaryComputing.Data.CECFunctions.Simple;

/// <summary>
/// Shifted and rotated Rosenbrock (CEC 2017 basic function).
/// </summary>
public class RosenbrockFunc
{
    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
    {
        Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 2.048 / 100.0, shift, rotate);

        var yval = y.Values;
        var inputOffset = input.StartOffset;
        var result = 0d;

        for (var i = 0; i < nx - 1; i++)
        {
            // The +1 moves Rosenbrock's optimum at the all-ones point to the origin.
            var a = yval[i + inputOffset] + 1.0;
            var b = yval[i + 1 + inputOffset] + 1.0;
            var tmp1 = a * a - b;
            var tmp2 = a - 1.0;
            result += 100.0 * tmp1 * tmp1 + tmp2 * tmp2;
        }

        return result;
    }
}

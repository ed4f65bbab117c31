using EvolutionaryComputing.CECFunctions;

namespace EvolutionaryComputing.Data.CECFunctions.Simple;

/// <summary>
/// Shifted and rotated Rastrigin (CEC 2017 basic function).
/// </summary>
public class RastriginFunc
{
    public static double EvaluateStatic(IVectorXD input, VectorXD y, VectorXD tmp, int nx, VectorXD Os, Matrix Mr, int shift, int rotate)
    {
        // The 0.0512 scale maps the search range of 100 onto Rastrigin's 5.12.
        Transformations.SrFunc(input, y, tmp, nx, Os, Mr, 5.12 / 100.0, shift, rotate);

        var yval = y.Values;
        var inputOffset = input.StartOffset;
        var result = 0d;

        for (var i = 0; i < nx; i++)
        {
            var buf = yval[i + inputOffset];
            result += buf * buf - 10.0 * Math.Cos(2.0 * Math.PI * buf) + 10.0;
        }

        return result;
    }
}

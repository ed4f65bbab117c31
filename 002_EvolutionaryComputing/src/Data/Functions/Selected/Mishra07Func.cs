/*
 * Computes the squared difference between the values VectorXDUtils.Product and
 * VectorXDUtils.Factorial return for the input, as a minimization benchmark on [-10, 10]. Both
 * Evaluate overloads check Settings.DoScaling on every call. When it is set, they pass the input,
 * the coefficient, FuncMin and a caller-supplied buffer to Settings.MapToFunctionBounds and
 * evaluate the result; otherwise they evaluate the input as given.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class Mishra07Func : IFunction, IEvoFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "Mishra07";

    public double FuncMin { get; } = -10.0;
    public double FuncMax { get; } = 10.0;

    public string LatexFormula { get; } = @"\left [\prod_{i=1}^{n} x_i - n! \right]^2 ";
    public string Source { get; } = @"https://benchmarks.example/collection";
    
    public int FunctionIndex => 15;

    private double _scalingKoef;
    
    public Mishra07Func()
    {
        // Computed from this class's own bounds and kept for the instance's lifetime, while
        // Evaluate rereads Settings.DoScaling on each call.
        _scalingKoef = Settings.DoScaling
            ? Settings.GetScalingKoef(FuncMin, FuncMax)
            : 1.0;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling)
        {
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        }
        return EvaluateStatic(input);
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx,
        OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        if (Settings.DoScaling)
        {
            // Only y serves as the scaling buffer here; z, tmp, tmp2, nx, offsets, fit, w, shift
            // and rotate are not read.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }
    
    public static double EvaluateStatic(IVectorXD input)
    {
        var xProd = VectorXDUtils.Product(input);
        var factorial = VectorXDUtils.Factorial(input);
        var diff = xProd - factorial;
        // Squaring keeps the result non-negative and makes it 0 exactly when the two values are
        // equal.
        return diff * diff;
    }
}

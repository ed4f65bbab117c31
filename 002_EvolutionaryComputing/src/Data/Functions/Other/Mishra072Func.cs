/*
 * Squares the product of each coordinate's distance from one value taken from
 * VectorXDUtils.Factorial, for minimization over [-10, 10]. Evaluate optionally rescales the input
 * and calls EvaluateStatic. The result is 0 whenever any coordinate equals that value.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class Mishra072Func : IFunction
{   
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "Mishra072";
    
    private double _scalingKoef;

    public double FuncMin { get; } = -10;

    public double FuncMax { get; } = 10;

    public string LatexFormula { get; } = @"\left [\prod_{i=1}^{n} \left(x_i - n!\right) \right]^2 ";

    public string Source { get; } = "https://benchmarks.example";

    public Mishra072Func()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        return EvaluateStatic(input);
    }
    
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w,
        int shift, int rotate)
    {
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var v = input.Values;
        
        var product = 1d;

        // The value is computed once, before the loop, so every coordinate is compared with the
        // same value.
        var factorial = VectorXDUtils.Factorial(input);

        foreach (var xi in v)
        {
            product *= (xi - factorial);
        }

        // Squaring makes the result nonnegative. With a value of 6 and x = (5, 7), the product is
        // -1 and the result is 1. A product that overflows to ±infinity squares to positive
        // infinity.
        return product * product;
    }
}

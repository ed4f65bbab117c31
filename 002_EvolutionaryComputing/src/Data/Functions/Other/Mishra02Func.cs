/*
 * Reduces the vector to one value x_n, the dimension minus the sum of the averages of neighbouring
 * pairs, and returns (1 + x_n)^x_n for minimization over [0, 1]. Evaluate optionally rescales the
 * input and calls EvaluateStatic, which gets the pair averages from TheSum.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class Mishra02Func : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "Mishra02";
    
    private double _scalingKoef;
    
    public double FuncMin { get; } = 0;

    public double FuncMax { get; } = 1;

    public string LatexFormula { get; } = @"(1 + x_n)^{x_n}; x_n = n - \sum_{i=1}^{n-1} \frac{(x_i + x_{i+1})}{2} ";

    public string Source { get; } = "https://benchmarks.example";

    public Mishra02Func()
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
        int dim = v.Length;

        // If every coordinate lies in [0, 1], TheSum lies in [0, n - 1]. Then x_n stays between 1
        // and n, and the base is at least 2.
        var x_n = dim - TheSum(input);
        
        // For x = (1, 1, 1), TheSum is 2, x_n is 1 and the result is 2. Any one-coordinate input
        // also gives 2.
        return Math.Pow(1 + x_n, x_n);
    }

    public static double TheSum(IVectorXD input)
    {
        var v = input.Values;
        int dim = v.Length;
        
        double result = 0;

        // Starting at 1 yields n - 1 pairs, so an empty or single-coordinate vector returns 0.
        for (int i = 1; i < dim; i++)
        {
            var A = v[i - 1];
            var B = v[i];
            result += (A + B) / 2.0;
        }

        return result;

    }
}

/*
 * Computes a minimization objective from the mean of sixth powers of a sine wave taken over each
 * coordinate's magnitude, bounded to [-1, 1]. Both Evaluate overloads optionally map the input
 * into those bounds, passing the tempVectorForScaling or y buffer along, then defer to
 * EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class Deb03Func : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "Deb03";
    
    private double _scalingKoef;
    
    public double FuncMin { get; } = -1;

    public double FuncMax { get; } = 1;

    public string LatexFormula { get; } = @"- \frac{1}{N} \sum_{i=1}^n \sin^6 \left[ 5 \pi\left ( x_i^{3/4} - 0.05 \right) \right ] ";

    public string Source { get; } = "https://benchmarks.example";
    
    public Deb03Func()
    {
        // If Settings.DoScaling is false at construction, the factor stays 1.
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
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
        
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    /// <summary>
    /// The result is minus the mean of sin⁶(5π(|x|^0.75 − 0.05)), so it lies in [-1, 0].
    /// </summary>
    public static double EvaluateStatic(IVectorXD input)
    {
        var v = input.Values;
        int dim = v.Length;
        var val = 0d;

        // A term reaches 1 when |x|^0.75 is 0.15 plus a multiple of 0.2. At x = 0 the sine
        // argument is -0.25π, which gives a term of 0.125.
        foreach (var value in v)
        {
            // A negative base raised to 0.75 would give NaN, so the power is taken of |x|.
            val += Math.Pow(Math.Sin(5 * Math.PI * (Math.Pow(Math.Abs(value), 0.75) - 0.05)), 6.0);
        }
        
        // An all-zero vector gives -0.125. An empty one gives 0 divided by 0, which is NaN.
        return -val / dim;
    }
}

/*
 * Evaluates a negated Gaussian bell, -exp(-0.5·Σx²), as a minimization objective bounded to [-1,
 * 1]. The instance Evaluate overloads optionally rescale the input and call the one-argument
 * EvaluateStatic. The overload with a shift moves the bell's centre and is called directly by
 * other functions, such as Alpine01Exp.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class ExponentialFunc : IFunction
{ 
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "Exponential";
    
    private double _scalingKoef;

    public double FuncMin { get; } = -1;

    public double FuncMax { get; } = 1;

    public string LatexFormula { get; } = @"-e^{-0.5 \sum_{i=1}^n x_i^2} ";

    public string Source { get; } = "https://benchmarks.example";

    public ExponentialFunc()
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

        var sum = v.Sum((x =>x*x));
        // The sum is never negative, so the result never drops below -1, which it reaches at the
        // origin. For example, x = (1, 1) gives -exp(-1) ≈ -0.368.
        return -Math.Exp(-0.5 * sum);
    }
    
    /// <summary>
    /// Every coordinate is offset by the same shift, so the minimum of -1 sits where each
    /// coordinate equals shift.
    /// </summary>
    public static double EvaluateStatic(IVectorXD input, double shift)
    {
        var v = input.Values;

        var sum = v.Sum((x =>(x-shift)*(x-shift)));
        return -Math.Exp(-0.5 * sum);
    }
}

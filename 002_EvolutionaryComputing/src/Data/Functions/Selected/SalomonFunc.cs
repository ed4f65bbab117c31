/*
 * Evaluates the Salomon benchmark for minimization on [-10, 10]; the result depends on the input
 * only through its Euclidean norm. Both Evaluate overloads rescale the input through
 * Settings.MapToFunctionBounds into a supplied buffer when Settings.DoScaling is on, then call
 * EvaluateStatic.
 */
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class SalomonFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "Salomon";
    public double FuncMin { get; } = -10.0;
    public double FuncMax { get; } = 10.0;

    public string LatexFormula { get; } =
        @"1 - \cos \left (2 \pi \sqrt{\sum_{i=1}^{n} x_i^2} \right) + 0.1 \sqrt{\sum_{i=1}^n x_i^2}";
    public string Source { get; } = @"https://benchmarks.example/collection";

    public int FunctionIndex => 19;
    
    public SalomonFunc()
    {
        // Set once from this class's bounds; 1.0 when scaling is off at construction.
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
            // Uses y alone as the scaling buffer and reads no other parameter.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }
    
    public static double EvaluateStatic(IVectorXD input)
    {
        var sum = input.Values.Sum(x => x * x);
        var sqrt = System.Math.Sqrt(sum);
        // With r the norm, the result is 1 - cos(2πr) + 0.1r. (3, 4) gives r = 5 and cos(10π) = 1,
        // so the result is 0.5; the origin or an empty vector gives 0.
        return 1 - System.Math.Cos(2 * System.Math.PI * sqrt) + 0.1 * sqrt;
    }
}

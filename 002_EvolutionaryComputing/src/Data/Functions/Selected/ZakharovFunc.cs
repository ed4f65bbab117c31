/*
 * Evaluates the Zakharov benchmark for minimization on [-10, 10] as the sum of squares plus the
 * second and fourth powers of a position-weighted sum. Both Evaluate overloads rescale the input
 * into a supplied buffer via Settings.MapToFunctionBounds when scaling is on, then call
 * EvaluateStatic. ZakharovExp2Func also calls EvaluateStatic directly.
 */
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class ZakharovFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "Zakharov";
    public double FuncMin { get; } = -10.0;
    public double FuncMax { get; } = 10.0;

    public string LatexFormula { get; } =
        @" \sum_{i=1}^{n} x_i^2 + \left ( \frac{1}{2}\sum_{i=1}^{n} i x_i \right )^2+ \left ( \frac{1}{2} \sum_{i=1}^{n} i x_i \right )^4 ";

    public string Source { get; } = @"https://benchmarks.example/collection";
    public int FunctionIndex => 24;
    
    public ZakharovFunc()
    {
        // Set once at construction; 1.0 when scaling is off at that moment.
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
            // y serves as the only buffer; the other parameters are not read.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var x = input.Values;
        var sum1 = x.Sum(i => i * i);

        double sum2 = 0;
        for (var i = 0; i < x.Length; i++)
            sum2 += 0.5 * (i + 1) * x[i];

        // Worked example: (1, 1) gives sum1 = 2 and sum2 = 0.5 + 1 = 1.5, so the result is 2 +
        // 2.25 + 5.0625 = 9.3125; an empty vector gives 0.
        return sum1 + sum2 * sum2 + sum2 * sum2 * sum2 * sum2;
    }
}

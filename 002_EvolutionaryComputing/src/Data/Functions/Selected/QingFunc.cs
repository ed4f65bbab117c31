/*
 * Evaluates a minimization benchmark on [-10, 10] that sums, over the coordinates, the squared gap
 * between each coordinate's square and its one-based position. When Settings.DoScaling is on, both
 * Evaluate overloads first pass the input to Settings.MapToFunctionBounds with a supplied buffer.
 * Otherwise they hand the input unchanged to EvaluateStatic.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class QingFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "Qing";

    public double FuncMin { get; } = -10.0;
    public double FuncMax { get; } = 10.0;
    public int Size = 2;
    public int GridSteps = 4;
    public int FontSize = 3;
    public int Angle = 4;

    public string LatexFormula { get; } = @"\sum_{i=1}^{n} (x_i^2 - i)^2 ";
    public string Source { get; } = @"https://benchmarks.example/collection";
    public int FunctionIndex => 16;
    
    private double _scalingKoef;
    
    public QingFunc()
    {
        // Fixed at construction; stays 1.0 if scaling was off then.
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
        // The CEC-style overload uses y as the only scaling buffer and reads none of its other
        // parameters.
        if (Settings.DoScaling)
        {
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        double[] x = input.Values;

        double result = 0.0;
        // The index starts at 1, so the first coordinate is compared with 1. For example, x = (1,
        // sqrt(2)) gives 0.
        int i = 1;
        // Worked example: (2, 1) gives (4 - 1)² = 9 plus (1 - 2)² = 1, a total of 10; an empty
        // vector gives 0.
        foreach (var t in x)
        {
            var tPow = (t * t - i);
            result += tPow * tPow;
            i++;
        }

        return result;
    }
}

/*
 * Evaluates the StybliskiTang benchmark for minimization on [-5, 5] by halving the sum of x⁴ -
 * 16x² + 5x over all coordinates. When Settings.DoScaling is on, both Evaluate overloads rescale
 * the input through Settings.MapToFunctionBounds into a supplied buffer, then call EvaluateStatic.
 */
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class StybliskiTangFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "StybliskiTang";

    public double FuncMin { get; } = -5.0;
    public double FuncMax { get; } = 5.0;
    public int Size = 6;
    public int GridSteps = 4;
    public int FontSize = 4;
    public int Angle = 4;

    public string LatexFormula { get; } = @"\frac{1}{2} \sum_{i=1}^n \left(x_{i}^4 -16x_i^2 + 5x_i\right)";
    public string Source { get; } = @"https://testfunctions.example/stybtang.html";
    public int FunctionIndex => 23;
    
    public StybliskiTangFunc()
    {
        // Fixed when the instance is built, from the bounds -5 and 5.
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
            // Only y is read, as the scaling buffer.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // The division applies to the whole sum. x = -3 gives (81 - 144 - 15) / 2 = -39 and x = 1
        // gives -5, so the result can grow more negative with each added coordinate; an empty
        // vector gives 0.
        return input.Values.Sum(x => x * x * x * x - 16 * x * x + 5 * x) / 2;
    }
}

/*
 * Evaluates the Rastrigin benchmark for minimization on [-5.12, 5.12] by summing x² - 10·cos(2πx)
 * + 10 over the coordinates. Evaluate first rescales the input through
 * Settings.MapToFunctionBounds into the given buffer when Settings.DoScaling is on, then calls
 * EvaluateStatic. EvaluateRastrigin is a standalone two-argument form of the same sum.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class RastriginFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "Rastrigin";
    
    public double FuncMin { get; } = -5.12;
    public double FuncMax { get; } = 5.12;

    public string LatexFormula { get; } = @"10d +\sum_{i=1}^n\left( x_i^2 - 10 \cos\left(2\pi x_i \right) \right)";
    
    public string Source { get; } = @"https://testfunctions.example/rastr.html";
    public int FunctionIndex => 17;
    
    public RastriginFunc()
    {
        // Read once here; the per-call check of Settings.DoScaling decides whether it is applied.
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
            // Only y is used, as the buffer; the remaining parameters are not read.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // Adding 10 per coordinate yields the formula's 10d term. 0 gives 0, and 0.5 gives 0.25 +
        // 10 + 10 = 20.25 because cos(π) = -1.
        return input.Values.Sum(x => x * x - 10d * Math.Cos(2 * Math.PI * x) + 10);
    }
    
    public double EvaluateRastrigin(double x, double y)
    {
        double sum = 0;
        // Same term as EvaluateStatic, so EvaluateRastrigin(a, b) equals EvaluateStatic on the
        // vector (a, b), with no scaling applied.
        var term = x * x - 10 * System.Math.Cos(2 * System.Math.PI * x) + 10;
        sum += term;
        term = y * y - 10 * System.Math.Cos(2 * System.Math.PI * y) + 10;
        sum += term;
        return sum;
    }
}

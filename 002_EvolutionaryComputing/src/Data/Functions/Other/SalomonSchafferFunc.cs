/*
 * Subtracts the Schaffer value from the Salomon value of the same vector for minimization.
 * Evaluate passes the raw input to EvaluateStatic without rescaling, so the constructor's scaling
 * factor is used only by MapToFunctionBounds.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class SalomonSchafferFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "SalomonSchaffer";
    
    private double _scalingKoef;
    
    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = @"1 - \cos \left (2 \pi \sqrt{\sum_{i=1}^{n} x_i^2} \right) + 0.1 \sqrt{\sum_{i=1}^n x_i^2}";

    public string Source { get; } = "Vlastní invence";

    public SalomonSchafferFunc()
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
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // Both functions score the identical unscaled vector, and each unit of Schaffer value
        // lowers the result by one unit.
        return SalomonFunc.EvaluateStatic(input) - SchafferFunc.EvaluateStatic(input);
    }
}

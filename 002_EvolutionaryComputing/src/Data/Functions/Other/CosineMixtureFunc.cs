using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class CosineMixtureFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    private double _scalingKoef;

    public string Name { get; } = "CosineMixture";
    
    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = @"-0.1 \sum_{i=1}^n \cos(5 \pi x_i) - \sum_{i=1}^n x_i^2 ";

    public string Source { get; } = "Vlastní invence";

    public CosineMixtureFunc()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    /// <summary>
    /// The result is minus 0.1 times the sum of cos(5πx), minus the sum of x². At the origin it
    /// equals -0.1·n. The input is never rescaled.
    /// </summary>
    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        var squared = input.Values.Sum((x =>x*x));
        var cosines = input.Values.Sum((x =>Math.Cos(5 * Math.PI * x)));
        return (-0.1 * cosines) - squared;
    }
}

/*
 * Computes the rotated hyper-ellipsoid sum for minimization by adding up the prefix sums of
 * squared coordinates, working on the raw input without rescaling.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class RotatedHyperElipsoidFunc : IFunction
{   
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "RotatedHyperElipsoid";
    
    private double _scalingKoef;
    
    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public RotatedHyperElipsoidFunc()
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
        var v = input.Values;
        int dim = v.Length;

        double result = 0;

        // The nested loop takes O(n²) steps, and coordinate j is counted n - j times. So x = (1,
        // 2) gives 1 + (1 + 4) = 6, and an empty vector gives 0.
        for (int i = 0; i < dim; i++)
        {
            double sum = 0;
            
            for (int j = 0; j <= i; j++)
            {
                sum += v[j] * v[j];
            }
            // Each prefix sum is nonnegative, so the result never decreases as coordinates are
            // added.
            result += sum;
        }
    
        return result;

    }
}

/*
 * Sums a Griewank term, a Boha term divided by 160 and a negated shifted Schwefel 2.21 term into
 * one minimization objective. Evaluate computes the Griewank part inline and calls EvaluateBoha
 * and EvaluateSchweff221 on the raw input, without rescaling. EvaluateGriewank is a separate
 * two-coordinate form of the same Griewank part.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class GriewankBohaSchwefelFunc : IFunction
{  
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "GriewankBohaSchwefel";
    
    private double _scalingKoef;

    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public GriewankBohaSchwefelFunc()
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

        double sum = 0;
        double p = 1;

        for (int i = 0; i < dim; i++)
        {
            sum += v[i] * v[i];
            // The divisor √(i+1) uses one-based indices, so the first coordinate is divided by 1
            // and the second by √2, as in EvaluateGriewank.
            p *= Math.Cos(v[i] / Math.Sqrt(i + 1));
        }
        
        return sum / 4000.0 - p + 1.0
               + EvaluateBoha(input) / 160
               - EvaluateSchweff221(input);
    }

    public double EvaluateGriewank(double x, double y)
    {
        double sum = 0;
        double p = 1;
        
        sum += x * x;
        p *= Math.Cos(x / Math.Sqrt(1));
        
        sum += y * y;
        p *= Math.Cos(y / Math.Sqrt(2));
        
        return sum / 4000.0 - p + 1.0;
    }

    public double EvaluateSchweff221(IVectorXD input)
    {
        // Returns the largest |x + 10|. An empty vector makes Enumerable.Max throw
        // InvalidOperationException.
        return input.Values.Max((x => Math.Abs(x + 10)));
    }
    
    public double EvaluateBoha(IVectorXD input)
    {
        var result = 0d;
        var values = input.Values;
        // Neighbouring coordinates are paired, so a one-coordinate vector yields 0. A pair with
        // the values -5 and 7 adds exactly 0.
        for (int i = 0; i < input.Values.Length - 1; i++)
        {
            var x = values[i] + 5;
            var y = values[i+1] - 7;
            result += x * x + 2 * y * y - 0.3 * Math.Cos(3 * Math.PI * x)
                      - 0.4 * Math.Cos(4 * Math.PI * y) + 0.7;
        }
        return result;
    }
}

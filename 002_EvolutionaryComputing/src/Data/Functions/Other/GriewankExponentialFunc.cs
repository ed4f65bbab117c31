/*
 * Adds the Griewank value, fifty times the negated Gaussian bell and a millionth of the Zakharov
 * value for minimization. Evaluate works on the raw input without rescaling. EvaluateGriewank and
 * EvaluateExponential repeat the Griewank loop and the ExponentialFunc formula as instance
 * helpers.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class GriewankExponentialFunc : IFunction
{   
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "GriewankExponential";
    
    private double _scalingKoef;

    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public GriewankExponentialFunc()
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
       // At the origin the Griewank part is 0 and the bell part is -50, so the total there is -50
       // plus the scaled Zakharov value.
       return EvaluateGriewank(input) + EvaluateExponential(input) * 50 + ZakharovFunc.EvaluateStatic(input) / 1000000;
    }

    public double EvaluateGriewank(IVectorXD input)
    {
        var v = input.Values;
        int dim = v.Length;

        double sum = 0;
        double p = 1;

        for (int i = 0; i < dim; i++)
        {
            sum += v[i] * v[i];
            // The divisors are one-based, so the second coordinate is divided by √2 and the third
            // by √3.
            p *= Math.Cos(v[i] / Math.Sqrt(i + 1));
        }
        
        return sum / 4000.0 - p + 1.0;
    }

    public double EvaluateExponential(IVectorXD input)
    {
        var v = input.Values;

        var sum = v.Sum((x => x * x));
        return -Math.Exp(-0.5 * sum);
    }
}

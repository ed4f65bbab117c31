/*
 * Scores how far the arithmetic mean of a vector lies from its geometric mean, squared, as a
 * minimization objective that is 0 when all coordinates are equal. Both Evaluate overloads rescale
 * the input with the constructor's factor when scaling is on, then pass it to EvaluateStatic,
 * which does the arithmetic.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class AMGMFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "AMGM";
    
    private double _scalingKoef;

    
    public double FuncMin { get; } = 0;

    public double FuncMax { get; } = 10;
    
    public int Size = 10;
    
    public int Min = 0;
    
    public int Max = 10;
    
    public int GridSteps = 4;
    
    public int FontSize = 4;
    
    public int Angle = 1;

    public string LatexFormula { get; } =
        @"\left ( \frac{1}{n} \sum_{i=1}^{n} x_i - \sqrt[n]{ \prod_{i=1}^{n} x_i} \right )^2";

    public string Source { get; } = "https://benchmarks.example";

    public AMGMFunc()
    {
        // The FuncMin and FuncMax initializers have already run here, so the factor covers [0,
        // 10]. Without scaling it stays 1.
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        return EvaluateStatic(input);
    }
    
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w,
        int shift, int rotate)
    {
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var product = 1d;
        var v = input.Values;
        var dim = v.Length;
        
        // An empty vector gives 0 / 0, so the mean and the result are NaN.
        var mean = v.Sum((x =>x)) / dim;

       

        foreach (var xi in v)
        {
            product *= xi;
        }

        // For example, x = (1, 4) gives mean 2.5, product 4, root 2, gap 0.5 and result 0.25. A
        // negative product makes Math.Pow return NaN.
        var gap = mean - Math.Pow(product, 1.0 / dim);

        return gap * gap;
    }

}

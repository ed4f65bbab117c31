/*
 * Computes a Michalewicz-style minimization objective over [0, π], in which each term multiplies
 * the cosine of a coordinate by a steep power of a sine. Both Evaluate overloads optionally
 * rescale the input and call EvaluateStatic. EvaluateMichalewicz is a separate, fixed
 * two-coordinate form.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class MichalewiczSinFunc : IFunction
{   
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "MichalewiczSin";
    
    private double _scalingKoef;

    public double FuncMin { get; } = 0;

    public double FuncMax { get; } = Math.PI;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public MichalewiczSinFunc()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    /// <summary>
    /// With scaling on, the input is mapped into the [0, π] bounds before evaluation.
    /// </summary>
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
        // m = 10 makes the exponent 20. Because the exponent is even, the power stays in [0, 1],
        // and its size sharpens the peaks.
        var m = 10;

        var v = input.Values;
        int dim = v.Length;

        var result = 0d;
        
        for (int i = 0; i < dim; i++)
        {
            // The factor i + 1 steepens later coordinates. For i = 0 and x = π/√2 ≈ 2.221 the sine
            // is 1, so the term is cos(2.221) ≈ -0.606, which raises the result.
            double aux = Math.Cos(v[i]) * Math.Pow(Math.Sin((i+1) * v[i] * v[i] / Math.PI), 2.0 * m);
            result -= aux;
        } 
       
        return result; 

    }

    public double EvaluateMichalewicz(double x, double y)
    {
        var m = 10;
        var result = 0d;
        
        // This form multiplies by sin x and sin y, with the index weights 1 and 2 in the inner
        // sines.
        var aux = Math.Sin(x) * Math.Pow(Math.Sin(1 * x * x / Math.PI), 2.0 * m);
        result -= aux;

        aux = Math.Sin(y) * Math.Pow(Math.Sin(2 * y * y / Math.PI), 2.0 * m);
        result -= aux;
        
        return result;

    }
}

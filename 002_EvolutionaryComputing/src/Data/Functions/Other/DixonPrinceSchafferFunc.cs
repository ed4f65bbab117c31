/*
 * Combines a damped DixonPrince value with the Schaffer value of the same vector for minimization
 * over [-10, 10]. Evaluate optionally rescales the input and calls EvaluateStatic. EvaluateStatic
 * raises the DixonPrince result to the power 0.4, divides it by 10 and adds the Schaffer value.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class DixonPrinceSchafferFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "DixonPrinceSchaffer";
    
    private double _scalingKoef;

    public double FuncMin { get; } = -10;

    public double FuncMax { get; } = 10;

    public string LatexFormula { get; } = @"\frac{DixonPrince^{0.4}}{10} + Schaffer";

    public string Source { get; } = "Vlastní invence";

    public DixonPrinceSchafferFunc()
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
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        return EvaluateStatic(input);
    }
        
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w,
        int shift, int rotate)
    {
        // The long overload uses only y, as the scaling buffer.
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var a = 0.4d;
        // The integer factor 1 leaves the Schaffer term unchanged.
        var schafferFactor = 1;

        var dixonPrinceResult = DixonPrinceFunc.EvaluateStatic(input);
        
        // For example, a DixonPrince value of 32 gives 32^0.4 = 4 and a first term of 0.4. A
        // negative DixonPrince value would make Math.Pow return NaN.
        return Math.Pow(dixonPrinceResult, a) / 10 
               + SchafferFunc.EvaluateStatic(input) * schafferFactor;
    }
}

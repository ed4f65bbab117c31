/*
 * Blends the DixonPrince and Deb01 values of one vector into a weighted sum for minimization over
 * [-10, 10]. Each Evaluate overload optionally rescales the input; EvaluateStatic then scores that
 * same vector with both functions and adds 0.02 times the first to 10 times the second.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class DixonPrinceDeb01Func : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    public string Name { get; } = "DixonPrinceDeb01";
    
    private double _scalingKoef;

    public double FuncMin { get; } = -10;

    public double FuncMax { get; } = 10;

    public string LatexFormula { get; } = @"0.02 \cdot DixonPrince  + 10 \cdot Deb01";

    public string Source { get; } = "Vlastní invence";

    public DixonPrinceDeb01Func()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        return EvaluateStatic(input);
    }
        
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx, OffsetsObject offsets, double[] fit, double[] w,
        int shift, int rotate)
    {
        // The long overload uses y as the scaling buffer and ignores its other arguments.
        if (Settings.DoScaling) return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        return EvaluateStatic(input);
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // For example, DixonPrince 50 and Deb01 -0.5 give 50·0.02 + (-0.5)·10 = 1 - 5 = -4.
        var dixonPrinceWeight = 0.02;
        var deb01Weight = 10;
        
        // Both calls receive the same vector, which is already rescaled when scaling is on.
        var dixonPrince = DixonPrinceFunc.EvaluateStatic(input);
        var deb01 = Deb01Func.EvaluateStatic(input);
        
        // The integer deb01Weight is promoted to double before it is multiplied.
        return dixonPrince * dixonPrinceWeight + deb01 * deb01Weight;
    }
}

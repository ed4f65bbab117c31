/*
 * Multiplies the Csendes value of a vector by the sine of its coordinate sum, a minimization
 * objective bounded to [-1, 1]. Each Evaluate overload maps the input into those bounds when
 * Settings.DoScaling is on, passing the caller's buffer along, and then calls EvaluateStatic. The
 * long overload uses only y and ignores its other arguments.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class CsendesExpFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    private double _scalingKoef;

    public string Name { get; } = "CsendesExp";
    
    public double FuncMin { get; } = -1;

    public double FuncMax { get; } = 1;
    
    public int Size = 5;
    
    public int GridSteps = 4;

    public int FontSize = 4;

    public int Angle = 4;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public CsendesExpFunc()
    {
        // The factor is fixed here, while Evaluate reads Settings.DoScaling again on each call.
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    /// <summary>
    /// With scaling on, both overloads map the input into [-1, 1] before evaluation.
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
        // A coordinate sum of π/2 makes the sine 1, so the Csendes value passes through unchanged.
        // A sum of 0 makes the result 0.
        var sum = input.Values.Sum((x =>x));
        return 
            CsendesFunc.EvaluateStatic(input) * Math.Sin(sum);
    }
}

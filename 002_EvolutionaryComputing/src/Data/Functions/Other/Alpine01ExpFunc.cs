/*
 * Adds the Alpine01 value of a vector to twenty times an exponential well centred where every
 * coordinate is 5, giving a minimization objective. Evaluate passes the raw input to
 * EvaluateStatic without rescaling, so the scaling factor is used only by MapToFunctionBounds.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class Alpine01ExpFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;

    private double _scalingKoef;

    public string Name { get; } = "Alpine01Exp";
    
    public double FuncMin { get; } = Settings.BoundingMin;

    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = "";

    public string Source { get; } = "Vlastní invence";

    public Alpine01ExpFunc()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        return EvaluateStatic(input);
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, 
            Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        const double a = 20;
        
        // With shift 5, ExponentialFunc yields -exp(-0.5·Σ(x−5)²). At all-fives this term adds
        // -20, and far away it adds almost 0.
        return (Alpine01Func.EvaluateStatic(input)) + a * (ExponentialFunc.EvaluateStatic(input, 5));
    }
}

using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

/// <summary>
/// A combined benchmark that adds Schaffer to half of Alpine01, evaluated in [-10, 10].
/// </summary>
public class SchafferAlpineFunc : IFunction, IEvoFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "SchafferAlpine";
    public double FuncMin { get; } = -10.0;
    public double FuncMax { get; } = 10.0;
    

    public string LatexFormula { get; } = @"Schaffer + 0.5 \cdot Alpine01";
    
    public string Source { get; } = @"Vlastní invence";
    public int FunctionIndex => 21;
    
    public SchafferAlpineFunc()
    {
        _scalingKoef = Settings.DoScaling
            ? Settings.GetScalingKoef(FuncMin, FuncMax)
            : 1.0;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    /// <summary>
    /// With Settings.DoScaling set, the input is mapped into the temp vector and evaluated there.
    /// </summary>
    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling)
        {
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        }
        return EvaluateStatic(input);
    }

    /// <summary>
    /// Only y is used, as the buffer for scaling; the other parameters are ignored.
    /// </summary>
    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx,
        OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        if (Settings.DoScaling)
        {
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var schaffer = SchafferFunc.EvaluateStatic(input);
        var alpine = Alpine01Func.EvaluateStatic(input);
        
        // Dividing by 2 gives Alpine01 a weight of 0.5, matching LatexFormula.
        return schaffer + alpine / 2;
    }
}

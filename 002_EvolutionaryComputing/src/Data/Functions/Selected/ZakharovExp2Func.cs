/*
 * Combines ZakharovFunc.EvaluateStatic with two weighted calls to ExponentialFunc.EvaluateStatic
 * into one minimization benchmark on [-5, 10]. When Settings.DoScaling is on, both Evaluate
 * overloads first rescale the input through Settings.MapToFunctionBounds into a supplied buffer.
 * EvaluateStatic then hands that same vector to all three static calls.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Other;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class ZakharovExp2Func : IFunction, IEvoFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "ZakharovExp2";

    public double FuncMin { get; } = -5;
    public double FuncMax { get; } = 10;

    public string LatexFormula { get; } = @"Zakharov(x) + 1000\cdot Exp(x) + 10000 \cdot Exp(x-5)";

    
    public string Source { get; } = @"Vlastní invence";
    #region FunctionMetadata

    public int FunctionIndex => 25;
    

    #endregion
    
    public ZakharovExp2Func()
    {
        // Uses this class's bounds, -5 and 10, not those of ZakharovFunc.
        _scalingKoef = Settings.DoScaling
            ? Settings.GetScalingKoef(FuncMin, FuncMax)
            : 1.0;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        if (Settings.DoScaling)
        {
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, tempVectorForScaling));
        }
        return EvaluateStatic(input);
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx,
        OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        if (Settings.DoScaling)
        {
            // Only y is read, as the scaling buffer.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // The weights are 1, 1000 and 10000, and the last call passes 5 as an extra argument to
        // ExponentialFunc.EvaluateStatic.
        return ZakharovFunc.EvaluateStatic(input)
               + 1000* ExponentialFunc.EvaluateStatic(input) + 10000 *ExponentialFunc.EvaluateStatic(input, 5);
    }
}

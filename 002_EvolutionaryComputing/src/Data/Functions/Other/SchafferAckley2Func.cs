using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

/// <summary>
/// Sum of a Schaffer term over pairs of shifted neighbours (first coordinate minus 30, second plus
/// 15) and Ackley01 of the unshifted input.
/// </summary>
public class SchafferAckley2Func : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "SchafferAckley2";
    public double FuncMin { get; } = -35;
    public double FuncMax { get; } = 35;
    public string LatexFormula { get; } = "Schaffer(y) + Ackley01(x); y_{i} = x_i - 30, y_{i+1} = x_i + 15";
    public string Source { get; } = "Vlastní invence";

    private double _scalingKoef;

    public SchafferAckley2Func()
    {
        // Computed once per instance; 1 leaves inputs unscaled when scaling is off.
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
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

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2,
        int nx, OffsetsObject offsets, double[] fit, double[] w,
        int shift, int rotate)
    {
        if (Settings.DoScaling)
        {
            // The scratch vector y receives the rescaled input; the other buffers and the shift
            // and rotate flags play no part here.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }

        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        double result = 0.0;
        double[] values = input.Values;

        // Pairs each coordinate with its successor, so n inputs give n-1 terms; a single
        // coordinate contributes nothing here.
        for (int i = 0; i < values.Length - 1; i++)
        {
            // For the term to vanish, x_i must be 30 while x_{i+1} is -15, which consecutive pairs
            // cannot all satisfy, so the shifted part pulls against the unshifted Ackley01 part.
            double x = values[i] - 30.0;    
            double y = values[i + 1] + 15.0;
            double x2 = x * x;
            double y2 = y * y;
            double sinVal = Math.Sin(50.0 * Math.Pow(x2 + y2, 0.1) + 1.0);
            result += Math.Pow(x2 + y2, 0.25)
                      * (sinVal * sinVal);
        }

        double ackleyPart = Ackley01Func.EvaluateStatic(input);
        
        return ackleyPart + result;
    }
}

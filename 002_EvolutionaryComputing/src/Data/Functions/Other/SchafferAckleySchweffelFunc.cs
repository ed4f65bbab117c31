/*
 * Scores a point as the sum of three parts, all computed from the unshifted input. The first is a
 * Schaffer term summed over consecutive coordinate pairs. The second is the Ackley value of all
 * coordinates. The third is the largest distance of any coordinate from 20.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class SchafferAckleySchweffelFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "SchafferAckleySchweffel";
    public double FuncMin { get; } = Settings.BoundingMin;
    public double FuncMax { get; } = Settings.BoundingMax;
    public string LatexFormula { get; } = "";
    public string Source { get; } = "Vlastní invence";

    private double _scalingKoef;

    public SchafferAckleySchweffelFunc()
    {
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        double result = 0.0;
        double[] values = input.Values;

        // Runs over the n-1 consecutive pairs, so a one-coordinate input adds no Schaffer term; an
        // empty input later throws in Max inside EvaluateSchweff221.
        for (int i = 0; i < values.Length - 1; i++)
        {
            double x = values[i];    
            double y = values[i + 1];
            double x2 = x * x;
            double y2 = y * y;
            // With s = x^2 + y^2, each pair adds s^0.25 * sin^2(50 * s^0.1 + 1); at x = y = 0 the
            // factor s^0.25 is 0, so the pair adds nothing.
            double sinVal = Math.Sin(50.0 * Math.Pow(x2 + y2, 0.1) + 1.0);
            result += Math.Pow(x2 + y2, 0.25)
                      * (sinVal * sinVal);
        }

        double ackleyPart = EvaluateAckley(input);
        
        // At the zero vector the Schaffer sum and Ackley are both 0, but the Schwefel part is |0 -
        // 20| = 20, so the total is 20.
        return ackleyPart + result + EvaluateSchweff221(input);
    }

    public double EvaluateSchweff221(IVectorXD input)
    {
        // For input (18, 25) this gives max(2, 5) = 5; it reaches 0 only when every coordinate is
        // 20.
        return input.Values.Max(x => Math.Abs(x - 20));
    }
    
    public double EvaluateAckley(IVectorXD input)
    {
        int n = input.Values.Length;
        double sum1 = input.Values.Sum(x => x * x);
        double sum2 = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));

        // At the origin this gives -20 - e + 20 + e = 0; with n = 0 both means are 0/0, giving
        // NaN.
        return -20 * Math.Exp(-0.2 * Math.Sqrt(sum1 / n)) - Math.Exp(sum2 / n) + 20 + Math.Exp(1);
    }
    
    /// <summary>
    /// Computes the same single-pair term as the loop in Evaluate, without any shift.
    /// </summary>
    public double EvaluateSchaffer(double x, double y)
    {
        double result = 0.0;
        double x1 = x;
        double x2 = y;
        
        double x1Sq = x1 * x1;
        double x2Sq = x2 * x2;
        double sinVal = Math.Sin(50.0 * Math.Pow(x1Sq + x2Sq, 0.1)
                                 + 1.0);
        result += Math.Pow(x1Sq + x2Sq, 0.25)
                  * (sinVal * sinVal);

        return result;
    }
}

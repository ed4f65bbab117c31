/*
 * Scores a point as the sum of a Schaffer term over coordinate pairs and the Ackley01 value, both
 * computed by their static evaluators on the same vector. The scaling coefficient set in the
 * constructor feeds only MapToFunctionBounds, not Evaluate.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Functions.Selected;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class SchafferAckleyFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    public string Name { get; } = "SchafferAckley";
    public double FuncMin { get; } = Settings.BoundingMin;
    public double FuncMax { get; } = Settings.BoundingMax;
    public string LatexFormula { get; } = "Schaffer + Ackley01";
    public string Source { get; } = "Vlastní invence";

    private double _scalingKoef;

    public SchafferAckleyFunc()
    {
        // With scaling off the coefficient is 1; otherwise it is derived from the function bounds,
        // which here equal the global bounds from Settings.
        _scalingKoef = Settings.DoScaling ? Settings.GetScalingKoef(FuncMin, FuncMax) : 1;
    }
    
    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        // Both components read the input as given, with no mapping to function bounds before
        // evaluation.
        double schaffer = SchafferFunc.EvaluateStatic(input);
        double ackley = Ackley01Func.EvaluateStatic(input);

        return schaffer + ackley;
    }
}

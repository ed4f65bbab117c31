/*
 * Evaluates a Schwefel-type benchmark for minimization, declared on [-100, 100], in which each
 * coordinate is multiplied by 10 before the -x·sin(√|x|) term. Both Evaluate overloads pass the
 * input straight to EvaluateStatic without scaling.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class SchwefelFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "Schwefel";
    public double FuncMin { get; } = -100.0;
    public double FuncMax { get; } = 100.0;

    public string LatexFormula { get; } =
        @"-\sum_{i=1}^{n} x_i \sin\left(\sqrt{{ | x_i |}}\right)";
    public string Source { get; } = @"http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.schwefel";
    
    public int FunctionIndex => 22;
    
    public SchwefelFunc()
    {
        // Only MapToFunctionBounds uses this coefficient.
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
        return EvaluateStatic(input);
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx,
        OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        // With u = 10x, each coordinate adds -u·sin(√|u|). For x = 1, u = 10 and sin(√10) ≈
        // -0.0207, so the coordinate adds about 0.207. An empty vector gives 0.
        return -input.Values.Sum(x => x * 10 * Math.Sin(Math.Sqrt(Math.Abs(x * 10))));
    }
}

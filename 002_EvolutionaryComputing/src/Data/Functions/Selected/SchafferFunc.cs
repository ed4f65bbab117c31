/*
 * Evaluates a Schaffer-type benchmark for minimization on [-100, 100] by summing (a² + b²)^0.25 ·
 * (sin²(50·(a² + b²)^0.1) + 1) over consecutive coordinate pairs. Both Evaluate overloads pass the
 * raw input straight to EvaluateStatic without calling Settings.MapToFunctionBounds. The scaling
 * coefficient therefore only reaches MapToFunctionBounds.
 */
using System;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class SchafferFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "Schaffer";

    public double FuncMin { get; } = -100.0;
    public double FuncMax { get; } = 100.0;
    

    public string LatexFormula { get; } = @"\sum_{i=1}^{n-1} \left({x_i^2 + x_{i+1}^2}\right)^{0.25} \cdot \left[ \sin^2 \left(50 \cdot \left({x_i^2 + x_{i+1}^2}\right)^{0.1} \right) + 1 \right]";
    
    public string Source { get; } = @"http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.schaffer";

    public int FunctionIndex => 20;
    
    public SchafferFunc()
    {
        // Computed here, but only MapToFunctionBounds reads it; Evaluate does not.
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
        // No scaling step runs, and the buffer argument is not read.
        return EvaluateStatic(input);
    }

    public double Evaluate(IVectorXD input, VectorXD y, VectorXD z, VectorXD tmp, VectorXD tmp2, int nx,
        OffsetsObject offsets, double[] fit, double[] w, int shift, int rotate)
    {
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var x = input.Values;

        // A single coordinate is paired with an implied 0, so x = 1 gives 1 · (sin²(50) + 1),
        // about 1.069.
        if (x.Length == 1)
        {
            var xc = x[0];
            var yc = 0;
            
            var xxSquare = xc * xc;
            var yySquare = yc * yc;
    
            // The variable holds the sine itself, which is squared where it is used on the next
            // line.
            var sinSquare = System.Math.Sin(50 * System.Math.Pow(xxSquare + yySquare, 0.1));
            return System.Math.Pow(xxSquare + yySquare, 0.25) * (sinSquare * sinSquare + 1);
        }

        double result = 0;
        // The loop runs Length - 1 times, so an empty vector returns 0. The pair (0, 0) adds 0
        // because 0^0.25 is 0.
        for (var i = 0; i < x.Length - 1; i++)
        {
            var xi = x[i];
            var xi1 = x[i + 1];

            var xiSquare = xi * xi;
            var xi1Square = xi1 * xi1;
        
            var sinSquare = System.Math.Sin(50 * System.Math.Pow(xiSquare + xi1Square, 0.1));
            result += System.Math.Pow(xiSquare + xi1Square, 0.25) * (sinSquare * sinSquare + 1);
        }

        return result;
    }
}

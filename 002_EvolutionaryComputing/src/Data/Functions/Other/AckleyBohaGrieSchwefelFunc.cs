/*
 * Combines a shifted Ackley term, minus half the largest absolute coordinate, plus one
 * three-hundredth of a Boha-style sum over coordinate pairs and three times a Griewank term, into
 * one minimization benchmark. Evaluate works on the raw input and reads neither its buffer
 * argument nor the scaling coefficient. The constructor only fixes that coefficient for
 * MapToFunctionBounds. Each of the three public helpers works on the whole input vector on its
 * own.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Utils;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class AckleyBohaGrieSchwefelFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "AckleyBohaGrieSchwefel";

    public double FuncMin { get; } = Settings.BoundingMin;
    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = @"";
    
    public string Source { get; } = @"Vlastní invence";

    public AckleyBohaGrieSchwefelFunc()
    {
        // The coefficient is read from Settings once, at construction, and is 1.0 when scaling is
        // off at that moment.
        _scalingKoef = Settings.DoScaling
            ? Settings.GetScalingKoef(FuncMin, FuncMax)
            : 1.0;
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        var nx = input.Values.Length;
        var sumXsquare = input.Values.Sum(x => (x - 10) * (x - 10));
        var sumCos = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));
        // The Ackley part is zero when every coordinate is 10: the first term is -20·e^0 = -20,
        // cos(20π) = 1 gives -e, and +20 + e cancels both. An empty input makes nx zero, and the
        // Max inside EvaluateSchweff221 then throws.
        return - 20 * Math.Exp(-0.2 * Math.Sqrt(sumXsquare / nx)) -  Math.Exp(sumCos / nx) + 20 + Math.Exp(1) - EvaluateSchweff221(input) / 2
               + EvaluateBoha(input) / 300 + EvaluateGriewank(input) * 3;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double EvaluateGriewank(IVectorXD input)
    {
        var chromosome = input.Values;
        var n = chromosome.Length;
        
        double sum = 0;
        double p = 1;
        for (int i = 0; i < n; i++)
        {
            sum += chromosome[i] * chromosome[i];
            p *= Math.Cos(chromosome[i] / Math.Sqrt(i + 1));    
        }

        // All-zero input gives sum 0 and p 1, so the result is 0.
        return sum / 4000 - p + 1;
    }
    public double EvaluateBoha(IVectorXD input)
    {
        double fitness = 0;

        var x = input.Values;
        for (var i = 0; i < x.Length-1; i++)
        {
            var xi = x[i] + 5;
            var xi1 = x[i + 1] - 7;
            // Each consecutive pair is shifted, so the pair (-5, 7) gives xi = xi1 = 0 and a term
            // of 0 - 0.3 - 0.4 + 0.7 = 0.
            fitness += xi * xi + 2 * xi1 * xi1 - 0.3 * Math.Cos(3 * Math.PI * xi) - 0.4 * Math.Cos(4 * Math.PI * xi1) + 0.7;
        }
        
        return fitness;
    }
    
    public double EvaluateSchweff221(IVectorXD input)
    {
        // Returns the largest absolute coordinate, for example 7 for (3, -7). LINQ's Max throws on
        // an empty vector.
        return input.Values.Max(x => Math.Abs(x));
    }
}

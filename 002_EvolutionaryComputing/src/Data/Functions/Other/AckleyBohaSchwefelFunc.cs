/*
 * Builds a minimization benchmark from a shifted Ackley term, minus half the largest absolute
 * coordinate, plus one three-hundredth of a Boha-style sum over consecutive coordinate pairs.
 * Evaluate works on the raw input and reads neither its buffer argument nor the scaling
 * coefficient; only MapToFunctionBounds uses that coefficient.
 */
using System;
using System.Linq;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Other;

public class AckleyBohaSchwefelFunc : IFunction
{
    public ProblemType ProblemType { get; set; } = ProblemType.Minimization;
    private double _scalingKoef;
    public string Name { get; } = "AckleyBohaSchwefel";

    public double FuncMin { get; } = Settings.BoundingMin;
    public double FuncMax { get; } = Settings.BoundingMax;

    public string LatexFormula { get; } = @"";
    
    public string Source { get; } = @"Vlastní invence";
    
    public AckleyBohaSchwefelFunc()
    {
        // Set once from Settings at construction; 1.0 when scaling is off at that moment.
        _scalingKoef = Settings.DoScaling
            ? Settings.GetScalingKoef(FuncMin, FuncMax)
            : 1.0;
    }

    public double Evaluate(IVectorXD input, VectorXD tempVectorForScaling)
    {
        var nx = input.Values.Length;
        var sumXsquare = input.Values.Sum(x => (x - 10) * (x - 10));
        var sumCos = input.Values.Sum(x => Math.Cos(2 * Math.PI * x));
        // With every coordinate at 10 the Ackley terms cancel to 0, leaving -5 from the Schwefel
        // part plus the Boha sum divided by 300.
        return - 20 * Math.Exp(-0.2 * Math.Sqrt(sumXsquare / nx)) -  Math.Exp(sumCos / nx) + 20 + Math.Exp(1) - EvaluateSchweff221(input) / 2
               + EvaluateBoha(input) / 300;
    }

    public double MapToFunctionBounds(double value)
    {
        return ValueMapper.MapToMinMax(value, Settings.BoundingMin, FuncMin, _scalingKoef);
    }

    public double EvaluateBoha(IVectorXD input)
    {
        double fitness = 0;

        var x = input.Values;
        // The loop stops one short of the end, so a vector of length 0 or 1 contributes 0.
        for (var i = 0; i < x.Length-1; i++)
        {
            var xi = x[i] + 5;
            var xi1 = x[i + 1] - 7;
            fitness += xi * xi + 2 * xi1 * xi1 - 0.3 * Math.Cos(3 * Math.PI * xi) - 0.4 * Math.Cos(4 * Math.PI * xi1) + 0.7;
        }
        
        return fitness;
    }
    
    public double EvaluateSchweff221(IVectorXD input)
    {
        // An empty input makes LINQ's Max throw InvalidOperationException, which also aborts
        // Evaluate.
        return input.Values.Max(x => Math.Abs(x));
    }
}

/*
 * Evaluates the Rosenbrock benchmark for minimization on [-5, 10] by summing 100·(next - x²)² + (1
 * - x)² over consecutive coordinate pairs. When scaling is on, Evaluate maps the input through
 * Settings.MapToFunctionBounds into a supplied buffer, then calls EvaluateStatic. EvaluateStatic
 * also handles one-dimensional input.
 */
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Utils;

namespace EvolutionaryComputing.Data.Functions.Selected;

public class RosenbrockFunc : IEvoFunction, IFunction, ICecFunction
{
    public ProblemType ProblemType { get; set; } = Data.ProblemType.Minimization;
    public string Name { get; } = "Rosenbrock";

    public double FuncMin { get; } = -5;
    public double FuncMax { get; } = 10;

    public string LatexFormula { get; } = @"\sum_{i=1}^{n-1} \left[ 100(x_{i+1} - x_{i})^2 + (x_i - 1)^2 \right] ";

    public string Source { get; } = @"http://deap.gel.ulaval.ca/doc/0.8/api/benchmarks.html#deap.benchmarks.rosenbrock";
    public int FunctionIndex => 18;
    
    private double _scalingKoef;
    
    public RosenbrockFunc()
    {
        // Uses the asymmetric bounds -5 and 10 and is fixed once per instance.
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
            // y is the only parameter read, as the scaling buffer.
            return EvaluateStatic(Settings.MapToFunctionBounds(input, _scalingKoef, FuncMin, y));
        }
        return EvaluateStatic(input);
    }

    public static double EvaluateStatic(IVectorXD input)
    {
        var result = 0.0;
        var vector = input.Values;
        var nx = vector.Length;
        // A single coordinate is paired with an implied second value of 0, giving 100·x⁴ + (1 -
        // x)², so x = 1 gives 100 and x = 0 gives 1.
        if (nx == 1)
        {
            var x = vector[0];
            var y = 0;
            result += 100d * ((y - x * x) * (y - x * x)) +
                      (1 - x) * (1 - x);

            return result;
        }
        
        // Starting at 1 pairs vector[i - 1] with vector[i] on each step. (1, 1) gives 0, and an
        // empty vector skips the loop and returns 0.
        for (var i = 1; i < nx; i++)
        {
            var x1 = vector[i - 1];
            var x2 = vector[i];

            result += 100d * (x2 - x1 * x1) * (x2 - x1 * x1) +
                      (1 - x1) * (1 - x1);
        }

        return result;
    }
}

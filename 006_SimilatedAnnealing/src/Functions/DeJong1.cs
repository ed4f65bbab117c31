/*
 * Minimized sum of squares of the coordinates; its generator gets the bounds -5 and 5 and the
 * neighbourhood percentage.
 */
namespace SimilatedAnnealing.Functions;

public class DeJong1 : IFunction<double>
{
    /// <summary>
    /// Static, so every instance shares these bounds.
    /// </summary>
    private static double _max { get; set; } = 5;
    private static double _min { get; set; } = -5;

    public MinimizationMaximization MinimizationMaximization { get; set; } = MinimizationMaximization.Minimization;
    [Newtonsoft.Json.JsonIgnore]
    public IInstanceGenerator<double> InstanceGenerator { get; set; }

    public DeJong1(double neighbourhoodPercentage)
    {
        InstanceGenerator = new DoubleInstanceGenerator(_min, _max, neighbourhoodPercentage);
    }

    public double Evaluate(List<double> input)
    {
        // Example: [1, -2, 3] gives 1 + 4 + 9 = 14; the origin gives the minimum 0, and so does an
        // empty list.
        return input.Sum(x => x * x);
    }

    public double EvaluateByPermutation(List<int> input)
    {
        throw new NotImplementedException();
    }

    public double EvaluateByPermutation(int[] input)
    {
        throw new NotImplementedException();
    }
}

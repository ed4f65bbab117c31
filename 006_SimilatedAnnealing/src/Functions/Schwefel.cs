/*
 * Minimized sum of −x·sin(√|x|) over the coordinates; the generator gets the bounds -500 and 500.
 */
namespace SimilatedAnnealing.Functions;

public class Schwefel : IFunction<double>
{
    public MinimizationMaximization MinimizationMaximization { get; set; } = MinimizationMaximization.Minimization;
    [Newtonsoft.Json.JsonIgnore]
    public IInstanceGenerator<double> InstanceGenerator { get; set; }

    /// <summary>
    /// Static bounds shared by every instance.
    /// </summary>
    private static double _max { get; set; } = 500;
    private static double _min { get; set; } = -500;

    public Schwefel(double neighbourhoodPercentage)
    {
        InstanceGenerator = new DoubleInstanceGenerator(_min, _max, neighbourhoodPercentage);
    }

    public double Evaluate(List<double> input)
    {
        // Example: x = 0 adds 0, and x ≈ 420.97 adds about −418.98, so n coordinates at that point
        // total about −418.98·n.
        return input.Sum(x => -x * Math.Sin(Math.Sqrt(Math.Abs(x))));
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

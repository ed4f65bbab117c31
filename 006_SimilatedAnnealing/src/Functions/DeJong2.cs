/*
 * Minimized chained valley function where each adjacent pair (x, y) adds 100(x² − y)² + (1 − x)²;
 * the generator gets the bounds -5 and 5.
 */
namespace SimilatedAnnealing.Functions;

public class DeJong2 : IFunction<double>
{
    private static double _max { get; set; } = 5;
    private static double _min { get; set; } = -5;
    public MinimizationMaximization MinimizationMaximization { get; set; } = MinimizationMaximization.Minimization;
    [Newtonsoft.Json.JsonIgnore]
    public IInstanceGenerator<double> InstanceGenerator { get; set; }

    public DeJong2(double neighbourhoodPercentage)
    {
        InstanceGenerator = new DoubleInstanceGenerator(_min, _max, neighbourhoodPercentage);
    }

    public double Evaluate(List<double> input)
    {
        var sum = 0.0;
        var count = input.Count();
        // Starts at 1 so each term pairs a coordinate with the next one; fewer than two values
        // give 0. Example: [0, 0] gives 0 + 1 = 1, and [1, 1] gives 0, the minimum.
        for (var i = 1; i < count; i++)
        {
            var x = input[i - 1];
            var y = input[i];
            var firstParsedToPow = x * x - y;
            var secondParsedToPow = 1 - x;
            sum += 100 * firstParsedToPow * firstParsedToPow + secondParsedToPow * secondParsedToPow;
        }

        return sum;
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

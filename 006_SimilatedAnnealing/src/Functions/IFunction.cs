/*
 * Objective contract: direction, a candidate generator for T, and scoring of a T list or an
 * integer selection vector.
 */
namespace SimilatedAnnealing.Functions;
public interface IFunction<T>
{
    public MinimizationMaximization MinimizationMaximization { get; set; }
    public IInstanceGenerator<T> InstanceGenerator { get; set; }
    public double Evaluate(List<T> input);
    public double EvaluateByPermutation(List<int> input);
    public double EvaluateByPermutation(int[] input);
}

/*
 * Result shape: a value trace per iteration, the lowest and highest values, and a step count.
 */
namespace SimilatedAnnealing;

public interface IFunctionSolution
{
    public IEnumerable<double> Values { get; set; }
    public double Min { get; set; }
    public double Max { get; set; }
    public int Iteration { get; set; }
}

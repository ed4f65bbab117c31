/*
 * Per-run state of the restarting solver: the best and accepted values, the best list, the shared
 * trace and the run's step count.
 */
namespace SimilatedAnnealing.Solvers;

public class SimulatedAnnealingState<T>
{
    public double GlobalMin { get; set; }
    public double LocalMin { get; set; }
    public List<T> GlobalMinInstance { get; set; }
    public double[] Values { get; set; }
    public int Iteration { get; set; }
}

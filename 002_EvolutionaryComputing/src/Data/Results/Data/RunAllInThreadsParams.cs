/*
 * Bundles a thread index, set only by the constructor, with an array of ThreadSolution. Each
 * ThreadSolution holds one DimmensionResult slot per dimension, and every slot starts null for the
 * caller to fill.
 */
namespace EvolutionaryComputing.Data.Results.Data
{
    public class RunAllInThreadsParams
    {
        public int ThreadIndex { get; private set; }
        public ThreadSolution[] Solutions { get; private set; }

        public RunAllInThreadsParams(int threadIndex, ThreadSolution[] solutions)
        {
            ThreadIndex = threadIndex;
            Solutions = solutions;
        }
    }

    public class ThreadSolution
    {
        public DimmensionResult[] DimmensionResults { get; set; }

        public ThreadSolution(int dimmensionsListCount)
        {
            DimmensionResults = new DimmensionResult[dimmensionsListCount];
        }
    }
}

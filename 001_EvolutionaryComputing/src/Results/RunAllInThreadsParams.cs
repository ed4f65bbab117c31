/*
 * Bundles a thread's index with the ThreadSolution array it fills; both are set only by the
 * constructor.
 */
namespace EvolutionaryComputing.Results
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
}

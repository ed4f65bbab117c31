/*
 * Bundles a thread index with the solutions that thread fills. Each ThreadSolutionAsMatrix gets
 * one empty matrix slot per dimension from its constructor, while DimmensionResults stays null
 * until it is assigned.
 */
namespace EvolutionaryComputing.Data.Results.Data
{
    public class RunAllInThreadsAsMatrixParams
    {
        public int ThreadIndex { get; private set; }
        public ThreadSolutionAsMatrix[] Solutions { get; private set; }

        public RunAllInThreadsAsMatrixParams(int threadIndex, ThreadSolutionAsMatrix[] solutions)
        {
            ThreadIndex = threadIndex;
            Solutions = solutions;
        }
    }

    public class ThreadSolutionAsMatrix
    {
        public ExtendedSolutionMatrix[] DimmensionsSolutions { get; set; }
        public DimmensionResult[] DimmensionResults { get; set; }

        public ThreadSolutionAsMatrix(int dimmensionsListCount)
        {
            DimmensionsSolutions = new ExtendedSolutionMatrix[dimmensionsListCount];
        }
    }
}

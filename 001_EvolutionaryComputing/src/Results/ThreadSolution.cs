/*
 * Holds one RunXDSolution slot per dimension setting, and every entry starts out null.
 */
namespace EvolutionaryComputing.Results
{
    public class ThreadSolution
    {
        public RunXDSolution[] DimmensionsSolutions { get; set; }

        public ThreadSolution(int dimmensionsListCount)
        {
            DimmensionsSolutions = new RunXDSolution[dimmensionsListCount];
        }

    }
}

/*
 * Repeats one solver on one function a fixed 30 times and returns the result of each run; the
 * dimension argument is not read by Run.
 */
using EvolutionaryComputing.Solvers;
using EvolutionaryComputing.Data.Data;
using EvolutionaryComputing.Data.Results.Stats;
using EvolutionaryComputing.Data;

namespace EvolutionaryComputing
{
    public class BenchmarkTest
    {
        private int _fesRation = 2000;
        private int _iterations = 30;

        public BenchmarkTest()
        {


        }

        /// <summary>
        /// Each Solve call is a separate run, and results come back in run order.
        /// </summary>
        public IEnumerable<IFunctionSolution> Run(ISolver solver, ICecFunction function, int dimmensions)
        {
            List<FunctionSolution> bestSolutions = new();
            for (int i = 0; i < _iterations; i++)
            {
                bestSolutions.Add(solver.Solve(function));
            }
            return bestSolutions;
        }
    }
}

using System.Collections.Generic;
using System.Linq;

namespace EvolutionaryComputing.Data.Utils
{
    /// <summary>
    /// Summaries of the best values found by repeated runs of one solver on one function.
    /// </summary>
    public static class FunctionSolutionExtensions
    {
        /// <summary>
        /// Mean of the runs' minimums; no runs give 0, as Statistics.GetMean does.
        /// </summary>
        public static double GetAvarageMin(this IEnumerable<IFunctionSolution> solutions)
        {
            return Statistics.GetMean(solutions.Select(x => x.Min).ToArray());
        }

        /// <summary>
        /// Standard deviation of the runs' minimums around the given average, computed the same
        /// way as every other deviation of the results.
        /// </summary>
        public static double GetStdVariance(this IEnumerable<IFunctionSolution> solutions, double avarage)
        {
            return Statistics.GetStdVariance(solutions.Select(x => x.Min), avarage);
        }
    }
}
